using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3514
{
    public static Polygon ffls(IEnumerable<IEnumerable<Segment>> parts, AttributeFlags flags, SpatialReference spatialReference) => PolygonBuilderEx.CreatePolygon(parts, flags, spatialReference);
}
