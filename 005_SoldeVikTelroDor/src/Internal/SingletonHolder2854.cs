using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the outside centre lines job.
/// </summary>
internal static class SingletonHolder2854
{
    public static GeometryJob Create(ProgressCallbackOptional callback) => new GeometryJob(callback);
}
