using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal static class CancelTrackerCheck
{
    public static void ThrowIfCancelled(ICancelTracker cancelTracker) => cancelTracker.ThrowIfCancellationRequested();
}
