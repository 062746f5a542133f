using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a geometry has z values.
/// </summary>
internal static class InstanceHolder29211
{
    public static bool dtss(Geometry geometry) => geometry.HasZ;
}
