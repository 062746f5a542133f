using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A segment's extent.
/// </summary>
internal static class SingletonHolder015
{
    public static Envelope GetExtent(Segment segment) => segment.Get2DEnvelope();
}
