using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1282
    {
        public static DateTime Invoke() => DateTime.Now;
    }
}
