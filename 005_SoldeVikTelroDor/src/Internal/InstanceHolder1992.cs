using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a value in a unit to meters.
/// </summary>
internal static class InstanceHolder1992
{
    public static double edvs(Unit unit, double value) => unit is LinearUnit linearUnit ? value * linearUnit.MetersPerUnit : value;
}
