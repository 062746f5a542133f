using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs the grid interpolation session.
/// </summary>
internal static class SingletonHolder3174
{
    public static bool IsEmpty(GeometryStreamSession session) => session.WriteToNative();
}
