using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder279
    {
        public static string ual(ref DateTime time) => time.ToShortDateString();
    }
}
