using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the grid interpolation session.
/// </summary>
internal static class SingletonHolder2994
{
    public static GeometryStreamSession Create(ProgressCallbackOptional callback) => new GeometryStreamSession(callback);
}
