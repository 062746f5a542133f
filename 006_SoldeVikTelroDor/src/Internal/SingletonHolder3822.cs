using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3822
    {
        public static bool ssu(Type type) => type.IsValueType;
    }
}
