using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4372
    {
        public static ConstructorInfo sxa(Type type, Type[] parameterTypes) => type.GetConstructor(parameterTypes);
    }
}
