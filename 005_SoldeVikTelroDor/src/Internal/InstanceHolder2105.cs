using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2105
{
    public static ThiessenPolygonBuilder esyj(FeatureSource source, bool useSelection, SpatialQueryFilter filter, Envelope extent, bool expandExtent) => new ThiessenPolygonBuilder(source, useSelection, filter, extent, expandExtent);
}
