namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the track segment a GPX track point belongs to.
/// </summary>
internal static class TrackPointSegmentKey
{
    public static int Get(GpxTrackPoint point) => point.SegmentId;
}
