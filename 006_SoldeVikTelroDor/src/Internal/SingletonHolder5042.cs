using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5042
    {
        public static MethodInfo[] tce(Type type) => type.GetMethods();
    }
}
