using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the centre line codec on an area.
/// </summary>
internal static class SingletonHolder2754
{
    public static Polygon2 Convert(SingleItemCodec codec, Polyline2 area) => codec.Transcode(area);
}
