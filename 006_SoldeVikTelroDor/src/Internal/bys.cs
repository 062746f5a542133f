using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bys
    {
        public static byte[] qsk(string text) => Convert.FromBase64String(text);
    }
}
