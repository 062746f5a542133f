using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4662
    {
        public static ConstructorInfo szg(Type type, Type[] parameterTypes) => type.GetConstructor(parameterTypes);
    }
}
