using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4902
    {
        public static bool tbc(Type type) => type.IsPrimitive;
    }
}
