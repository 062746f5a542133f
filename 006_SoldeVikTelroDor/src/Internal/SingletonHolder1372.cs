using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1372
    {
        public static bool Invoke(TimeSpan left, TimeSpan right) => left < right;
    }
}
