using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the triangulation codec.
/// </summary>
internal static class SingletonHolder1934
{
    public static void fezo(GeometryStreamSerializer serializer) => serializer.SerializeGeometries();
}
