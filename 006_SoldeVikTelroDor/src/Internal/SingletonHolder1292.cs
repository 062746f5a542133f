using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1292
    {
        public static DateTime rzh(ref DateTime value) => value.ToUniversalTime();
        public static DateTime Invoke(ref DateTime value) => value.Date;
    }
}
