using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4322
    {
        public static MethodInfo[] swq(Type type, BindingFlags flags) => type.GetMethods(flags);
    }
}
