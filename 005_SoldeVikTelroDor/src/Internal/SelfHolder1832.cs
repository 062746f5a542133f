using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder1832
{
    public static void duxc(QueryFilter filter, SpatialReference spatialReference) => filter.OutputSpatialReference = spatialReference;
}
