using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Splits a polygon into its single-part polygons.
/// </summary>
internal static class SingletonHolder2044
{
    public static IEnumerable<Polygon> SplitParts(Polygon polygon, SpatialReference spatialReference) => GeometryEngine.Instance.MultipartToSinglePart(polygon).Cast<Polygon>().Select(part => PolygonBuilderEx.CreatePolygon(part, spatialReference));

    public static IEnumerable<Polygon> ffak(Polygon polygon, SpatialReference spatialReference) => SplitParts(polygon, spatialReference);
}
