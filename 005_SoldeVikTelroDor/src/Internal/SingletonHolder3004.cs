using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the grid interpolation options.
/// </summary>
internal static class SingletonHolder3004
{
    public static GeometryOptions Create() => new GeometryOptions();
}
