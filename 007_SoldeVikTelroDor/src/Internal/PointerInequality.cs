using System;

namespace SoldeVik.TelroDor.Internal;

internal static class PointerInequality
{
    public static bool AreDifferent(IntPtr left, IntPtr right) => left != right;
}
