using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4552
    {
        public static Type syk(ParameterInfo parameter) => parameter.ParameterType;
    }
}
