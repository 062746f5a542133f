using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether the user has cancelled.
/// </summary>
internal static class aabo
{
    public static bool eacq(ICancelTracker cancelTracker) => cancelTracker != null && cancelTracker.IsCancellationRequested;
}
