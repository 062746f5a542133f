using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a polyline holds curves.
/// </summary>
internal static class SingletonHolder1674
{
    public static bool fexo(Polyline polyline) => polyline.HasCurves;
}
