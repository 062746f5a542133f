using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4622
    {
        public static MethodInfo syy(MethodInfo method, Type[] typeArguments) => method.MakeGenericMethod(typeArguments);
    }
}
