using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a delegate's target.
/// </summary>
internal static class DelegateTargetReader
{
    public static object dpey(Delegate callback) => callback.Target;
}
