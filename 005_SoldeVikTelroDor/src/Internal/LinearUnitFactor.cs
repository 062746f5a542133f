using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The meters in a linear unit.
/// </summary>
internal static class LinearUnitFactor
{
    public static double faai(LinearUnit unit) => unit.MetersPerUnit;
}
