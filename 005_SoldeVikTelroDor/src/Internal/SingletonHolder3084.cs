using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the extent of the grid interpolation options.
/// </summary>
internal static class SingletonHolder3084
{
    public static void SetBounds(GeometryOptions options, Envelope3 value) => options.Shape = value;
}
