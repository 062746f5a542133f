using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1772
    {
        public static TimeSpan Invoke(TimeSpan left, TimeSpan right) => left + right;
    }
}
