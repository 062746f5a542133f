using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the location to the outside centre lines job.
/// </summary>
internal static class SingletonHolder2934
{
    public static void Add(GeometryJob job, GeometryLocation location) => job.SetInput(location);
}
