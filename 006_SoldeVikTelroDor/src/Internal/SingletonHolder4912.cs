using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4912
    {
        public static bool tbe(Type type) => type.IsEnum;
    }
}
