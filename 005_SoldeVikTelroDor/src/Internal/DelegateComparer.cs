using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Compares two delegates.
/// </summary>
internal static class DelegateComparer
{
    public static bool cupe(Delegate left, Delegate right) => left == right;
}
