using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the points may form clusters (the second flag the polyline-from-points engine reads).
/// </summary>
internal static class SingletonHolder2674
{
    public static void SetIsPlanar(AlignmentFlags flags, bool value) => flags.IsReversed = value;
}
