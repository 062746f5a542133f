using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the grid interpolation approximates linearly.
/// </summary>
internal static class SingletonHolder3064
{
    public static void SetHasM(GeometryOptions options, bool value) => options.IsClosed = value;
}
