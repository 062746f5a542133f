using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the row count of the grid interpolation options.
/// </summary>
internal static class SingletonHolder3144
{
    public static void SetLevel(GeometryOptions options, int value) => options.Dimension = value;
}
