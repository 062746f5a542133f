using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder092
    {
        public static DateTimeKind tma(ref DateTime date) => date.Kind;
    }
}
