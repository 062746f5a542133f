using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the point count of the grid interpolation options.
/// </summary>
internal static class SingletonHolder3024
{
    public static void SetObjectId(GeometryOptions options, long value) => options.Offset = value;
}
