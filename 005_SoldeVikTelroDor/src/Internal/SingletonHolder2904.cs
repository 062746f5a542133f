using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the first value of the outside centre lines location.
/// </summary>
internal static class SingletonHolder2904
{
    public static void SetMinValue(GeometryLocation location, double value) => location.X = value;
}
