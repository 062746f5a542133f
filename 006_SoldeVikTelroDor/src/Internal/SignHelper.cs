using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SignHelper
    {
        public static int Sign(long value) => Math.Sign(value);
    }
}
