using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the outside centre lines location.
/// </summary>
internal static class SingletonHolder2864
{
    public static GeometryLocation Create() => new GeometryLocation();
}
