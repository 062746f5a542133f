using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the polylines to the polygon building codec.
/// </summary>
internal static class SingletonHolder2454
{
    public static void ffdo(ViewStateCodec codec, IEnumerable<Polygon2> lines) => codec.SetSource(lines);
}
