using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a weak reference's target.
/// </summary>
internal static class InstanceHolder21311
{
    public static object dnkf(WeakReference reference) => reference.Target;
}
