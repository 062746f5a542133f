using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the range of a cancel tracker's progress.
/// </summary>
internal static class SelfHolder1363
{
    public static void SetRange(ICancelTracker cancelTracker, long min, long max, long step) => cancelTracker.InitCancelTracker(min, max, step);
}
