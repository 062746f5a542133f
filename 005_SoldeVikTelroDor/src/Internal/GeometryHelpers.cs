using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Distances between units of one kind.
/// </summary>
internal static class GeometryHelpers
{
    /// <summary>
    /// The distance given in one unit expressed in another unit of the same kind (the clipper's conversion).
    /// </summary>
    public static double ConvertDistance(double distance, Unit inputUnit, Unit targetUnit) => PolylineClipper.ConvertDistance(distance, inputUnit, targetUnit);

    /// <summary>
    /// The distance in the units of the spatial reference, where the unit is of their kind; else the value as it is.
    /// </summary>
    public static double ToMapUnits(double distance, Unit unit, SpatialReference spatialReference)
    {
        Unit mapUnit = spatialReference?.Unit;
        return unit != null && mapUnit != null && unit.UnitType == mapUnit.UnitType ? ConvertDistance(distance, unit, mapUnit) : distance;
    }
}
