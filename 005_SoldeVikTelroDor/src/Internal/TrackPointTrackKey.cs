namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the track a GPX track point belongs to.
/// </summary>
internal static class TrackPointTrackKey
{
    public static int Get(GpxTrackPoint point) => point.SourceId;
}
