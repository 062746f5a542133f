using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A segment of a GPX track: its track points.
/// </summary>
internal sealed class TrackSegment
{
    public IList<TrackPointFeature> Points { get; } = new List<TrackPointFeature>();
}
