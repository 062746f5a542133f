using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Wraps a target in a weak reference.
/// </summary>
internal static class InstanceHolder21211
{
    public static WeakReference dnkd(object target) => new WeakReference(target);
}
