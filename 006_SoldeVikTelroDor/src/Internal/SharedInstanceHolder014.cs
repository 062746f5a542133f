using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder014
    {
        public static double tfy(ref TimeSpan span) => span.TotalSeconds;
    }
}
