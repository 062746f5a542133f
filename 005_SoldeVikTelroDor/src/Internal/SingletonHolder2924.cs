using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the second value of the outside centre lines location.
/// </summary>
internal static class SingletonHolder2924
{
    public static void SetMaxValue(GeometryLocation location, double value) => location.Y = value;
}
