using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows a message on a cancel tracker.
/// </summary>
internal static class ProfileBinder
{
    public static void SetMessage(ICancelTracker cancelTracker, string message) => cancelTracker?.SetMessage(message);
}
