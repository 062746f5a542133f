using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX track's segments.
/// </summary>
internal static class TrackSegmentsSetter
{
    public static void SetSegments(GpxTrack track, IList<IPart> segments) => track.TrackSegments = segments;
}
