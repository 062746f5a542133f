using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a geometry has m values.
/// </summary>
internal static class InstanceHolder29711
{
    public static bool dttc(Geometry geometry) => geometry.HasM;
}
