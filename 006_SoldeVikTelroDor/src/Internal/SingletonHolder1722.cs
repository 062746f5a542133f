using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1722
    {
        public static TimeSpan Invoke(ref TimeSpan? value) => value.Value;
        public static TimeSpan scp(ref TimeSpan? value) => value.Value;
    }
}
