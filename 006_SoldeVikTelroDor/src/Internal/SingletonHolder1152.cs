using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1152
    {
        public static bool Invoke(ref DateTime? value) => value.HasValue;
        public static bool ryf(ref DateTime? value) => value.HasValue;
    }
}
