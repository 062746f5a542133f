using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4432
    {
        public static Type sxm(MethodInfo method) => method.ReturnType;
    }
}
