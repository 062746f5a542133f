using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5072
    {
        public static MethodInfo[] tck(Type type) => type.GetMethods();
    }
}
