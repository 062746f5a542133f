using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the points, and their count, to the polygon-from-points codec.
/// </summary>
internal static class SingletonHolder2824
{
    public static void AddPoints(MaskCodec codec, IEnumerable<MapPoint2> points)
    {
        List<MapPoint2> list = points.ToList();
        codec.SetMask(list.Count);
        codec.SetSource(list);
    }
}
