using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4742
    {
        public static MethodInfo szw(Type type, string name, Type[] parameterTypes) => type.GetMethod(name, parameterTypes);
    }
}
