using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Distances between units of one kind.
/// </summary>
internal static class GeometryHelpers
{
    /// <summary>
    /// The distance given in one unit expressed in another unit of the same kind (linear or angular).
    /// </summary>
    public static double ConvertDistance(double distance, Unit inputUnit, Unit targetUnit) => (inputUnit, targetUnit) switch
    {
        (LinearUnit from, LinearUnit to) => from.ConvertTo(distance, to),
        (AngularUnit from, AngularUnit to) => from.ConvertTo(distance, to),
        _ => throw new ArgumentException($"Cannot convert {inputUnit?.Name} to {targetUnit?.Name}.")
    };

    /// <summary>
    /// The distance in the units of the spatial reference, where the unit is of their kind; else the value as it is.
    /// </summary>
    public static double ToMapUnits(double distance, Unit unit, SpatialReference spatialReference)
    {
        Unit mapUnit = spatialReference?.Unit;
        return unit != null && mapUnit != null && unit.UnitType == mapUnit.UnitType ? ConvertDistance(distance, unit, mapUnit) : distance;
    }
}
