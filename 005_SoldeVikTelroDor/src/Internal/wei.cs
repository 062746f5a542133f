using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stops when the user has cancelled.
/// </summary>
internal static class wei
{
    public static void dsiq(ICancelTracker cancelTracker) => cancelTracker?.ThrowIfCancellationRequested();
}
