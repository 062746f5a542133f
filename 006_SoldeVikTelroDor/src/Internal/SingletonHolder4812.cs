using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4812
    {
        public static MethodInfo tak(Type type, string name) => type.GetMethod(name);
    }
}
