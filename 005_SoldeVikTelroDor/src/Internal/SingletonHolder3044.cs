using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the grid interpolation is linear between the points.
/// </summary>
internal static class SingletonHolder3044
{
    public static void SetHasZ(GeometryOptions options, bool value) => options.HasZ = value;
}
