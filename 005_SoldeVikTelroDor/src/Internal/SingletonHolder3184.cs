using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the grid the session computed.
/// </summary>
internal static class SingletonHolder3184
{
    public static RasterInfo GetResult(GeometryStreamSession session) => session.ReadGeometry();
}
