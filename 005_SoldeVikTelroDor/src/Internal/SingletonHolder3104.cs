using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the power of the grid interpolation options.
/// </summary>
internal static class SingletonHolder3104
{
    public static void SetIndex(GeometryOptions options, int value) => options.PartCount = value;
}
