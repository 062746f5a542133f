using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reports the progress of a row loop to its cancel tracker.
/// </summary>
internal static class Tally
{
    public static void Progress(ICancelTracker cancel, long min, long max, long step) => cancel.InitCancelTracker(min, max, step);

    public static void Describe(ICancelTracker cancel, string description) => cancel.SetMessage(description);

    public static void Step(ICancelTracker cancel) => cancel.Step();
}
