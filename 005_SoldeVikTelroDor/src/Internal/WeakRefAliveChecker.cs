using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a weak reference's target is alive.
/// </summary>
internal static class WeakRefAliveChecker
{
    public static bool dpfe(WeakReference reference) => reference.IsAlive;
}
