namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX track segment.
/// </summary>
internal static class GpxTrackSegmentFactory
{
    public static GpxTrackSegment Create() => new GpxTrackSegment();
}
