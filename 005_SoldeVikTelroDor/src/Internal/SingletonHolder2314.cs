using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the tolerance of the tolerance settings.
/// </summary>
internal static class SingletonHolder2314
{
    public static double ffcm(ToleranceSettings settings) => settings.Tolerance;
}
