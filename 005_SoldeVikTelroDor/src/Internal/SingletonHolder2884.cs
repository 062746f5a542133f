using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the extent of the outside centre lines location.
/// </summary>
internal static class SingletonHolder2884
{
    public static void SetExtent(GeometryLocation location, Envelope3 extent) => location.Geometry = extent;
}
