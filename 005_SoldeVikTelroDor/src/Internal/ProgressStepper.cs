using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Steps a cancel tracker's progress.
/// </summary>
internal static class ProgressStepper
{
    public static void Step(ICancelTracker cancelTracker) => cancelTracker.Step();
}
