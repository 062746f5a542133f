using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geoprocessing keyword of a geometry type.
/// </summary>
internal static class SingletonHolder2455
{
    public static string cnyn(GeometryType geometryType) => geometryType.ToString().ToUpperInvariant();
}
