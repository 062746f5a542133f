using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4422
    {
        public static MethodInfo sxk(Type type, string name, Type[] parameterTypes) => type.GetMethod(name, parameterTypes);
    }
}
