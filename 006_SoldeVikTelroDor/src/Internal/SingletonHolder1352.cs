using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1352
    {
        public static bool Invoke(ref TimeSpan? value) => value.HasValue;
        public static bool rzt(ref TimeSpan? value) => value.HasValue;
    }
}
