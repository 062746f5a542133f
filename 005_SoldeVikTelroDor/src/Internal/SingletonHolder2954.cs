using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the outside centre lines job.
/// </summary>
internal static class SingletonHolder2954
{
    public static bool IsEmpty(GeometryJob job) => job.TryWrite();
}
