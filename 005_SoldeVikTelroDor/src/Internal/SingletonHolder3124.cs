using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the column count of the grid interpolation options.
/// </summary>
internal static class SingletonHolder3124
{
    public static void SetCount(GeometryOptions options, int value) => options.PointCount = value;
}
