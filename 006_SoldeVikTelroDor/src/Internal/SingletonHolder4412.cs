using System;
using System.Collections.Generic;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4412
    {
        public static IEnumerable<MethodInfo> sxi(Type type) => DelegateBridge.EnumerateTypeMethods(type);
    }
}
