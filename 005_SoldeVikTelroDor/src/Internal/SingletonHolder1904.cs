using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the triangulation codec.
/// </summary>
internal static class SingletonHolder1904
{
    public static GeometryStreamSerializer fezi(ProgressCallbackOptional progress) => new GeometryStreamSerializer(progress);
}
