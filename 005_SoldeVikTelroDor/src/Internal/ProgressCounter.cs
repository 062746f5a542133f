using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a cancel tracker's progress position.
/// </summary>
internal static class ProgressCounter
{
    public static int GetPosition(ICancelTracker cancelTracker) => cancelTracker.Position;
}
