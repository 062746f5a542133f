using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the points may form clusters (the flag the polygon-from-points engine reads).
/// </summary>
internal static class SingletonHolder2804
{
    public static void SetIsRing(FlagState state, bool value) => state.IsEnabled = value;
}
