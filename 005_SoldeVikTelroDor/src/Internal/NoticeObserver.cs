namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a KML multi-track joins its tracks into one line.
/// </summary>
internal static class NoticeObserver
{
    public static bool ehmu(MultiTrack multiTrack) => multiTrack.Interpolate;
}
