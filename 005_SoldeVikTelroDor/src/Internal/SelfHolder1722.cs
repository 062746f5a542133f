using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder1722
{
    public static void duwg(SpatialQueryFilter filter, Geometry geometry) => filter.FilterGeometry = geometry;
}
