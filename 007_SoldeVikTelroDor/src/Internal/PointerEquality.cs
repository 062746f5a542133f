using System;

namespace SoldeVik.TelroDor.Internal;

internal static class PointerEquality
{
    public static bool AreEqual(IntPtr left, IntPtr right) => left == right;
}
