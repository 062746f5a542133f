using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The meter, the default linear unit.
/// </summary>
internal static class SelfHolder3872
{
    public static LinearUnit dvmu() => LinearUnit.Meters;

    public static LinearUnit GetMeters() => LinearUnit.Meters;
}
