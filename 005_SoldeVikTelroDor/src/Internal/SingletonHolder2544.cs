using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the polygons the codec built.
/// </summary>
internal static class SingletonHolder2544
{
    public static IEnumerable<Polyline2> ffeg(ViewStateCodec codec) => codec.GetResult();
}
