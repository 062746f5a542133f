using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A value in a unit converted to another unit of the same kind (linear or angular); unchanged when either unit is missing.
/// </summary>
internal static class SingletonHolder28412
{
    public static double Convert(double value, Unit unit, Unit target) =>
        unit == null || target == null ? value : value * unit.ConversionFactor / target.ConversionFactor;

    public static double dyec(double value, Unit unit, LinearUnit target) => Convert(value, unit, target);
}
