using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the line the job built.
/// </summary>
internal static class SingletonHolder2964
{
    public static Polygon2 GetResult(GeometryJob job) => job.BuildGeometry();
}
