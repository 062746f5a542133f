using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the options to the grid interpolation session.
/// </summary>
internal static class SingletonHolder3154
{
    public static void Add(GeometryStreamSession session, GeometryOptions options) => session.SetOptions(options);
}
