using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Throws when the run was cancelled.
/// </summary>
internal static class SingletonHolder11412
{
    public static void ThrowIfCancellationRequested(ICancelTracker cancelTracker) => cancelTracker?.ThrowIfCancellationRequested();
}
