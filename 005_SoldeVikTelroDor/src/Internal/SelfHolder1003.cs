using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A cursor over the features of a source that meet a geometry.
/// </summary>
internal static class SelfHolder1003
{
    public static GeometryBufferCursor CreateCursor(FeatureSource source, bool useSelection, Geometry geometry, QueryFilter filter) => new GeometryBufferCursor(source, useSelection, geometry, filter);
}
