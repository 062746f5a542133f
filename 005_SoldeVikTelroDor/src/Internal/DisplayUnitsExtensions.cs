using System;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The units of the map overlays' labels (show length, show area): a spatial reference's unit as a display unit, a display unit as
/// its length or area unit, values converted from a spatial reference's unit, and geometries taken into the map's spatial reference.
/// </summary>
internal static class DisplayUnitsExtensions
{
    private static readonly (DisplayLengthUnits Length, DisplayAreaUnits Area, double Meters)[] LinearUnits =
    {
        (DisplayLengthUnits.Inches, DisplayAreaUnits.SquareInches, 0.0254),
        (DisplayLengthUnits.Feet, DisplayAreaUnits.SquareFeet, 0.3048),
        (DisplayLengthUnits.Yards, DisplayAreaUnits.SquareYards, 0.9144),
        (DisplayLengthUnits.Miles, DisplayAreaUnits.SquareMiles, 1609.344),
        (DisplayLengthUnits.Centimeters, DisplayAreaUnits.SquareCentimeters, 0.01),
        (DisplayLengthUnits.Meters, DisplayAreaUnits.SquareMeters, 1.0),
        (DisplayLengthUnits.Kilometers, DisplayAreaUnits.SquareKilometers, 1000.0),
    };

    private static double? MetersPerUnit(Unit unit) => unit is LinearUnit linear ? linear.MetersPerUnit : null;

    private static int FindLinear(Unit unit) =>
        MetersPerUnit(unit) is double meters ? Array.FindIndex(LinearUnits, u => Math.Abs(u.Meters - meters) <= 1e-9 * meters) : -1;

    public static DisplayLengthUnits ToDisplayLengthUnits(this Unit unit) => FindLinear(unit) is int i && i >= 0 ? LinearUnits[i].Length : DisplayLengthUnits.Source;

    public static DisplayAreaUnits ToDisplayAreaUnits(this Unit unit) => FindLinear(unit) is int i && i >= 0 ? LinearUnits[i].Area : DisplayAreaUnits.Source;

    /// <summary>The number of metres in one of the display length unit (1 for Source and the dynamic ones).</summary>
    public static double ToUnits(this DisplayLengthUnits units) => LinearUnits.FirstOrDefault(u => u.Length == units).Meters is double meters && meters > 0 ? meters : 1.0;

    public static XtAreaUnits ToXtAreaUnits(this DisplayAreaUnits units) => Enum.TryParse(units.ToString(), out XtAreaUnits area) ? area : XtAreaUnits.UnknownAreaUnits;

    /// <summary>A length in the spatial reference's linear unit in the unit that many metres long (unchanged where the unit isn't linear).</summary>
    public static double FromSpatialReferenceUnit(this double value, SpatialReference spatialReference, double metersPerTargetUnit) =>
        MetersPerUnit(spatialReference?.Unit) is double meters ? value * meters / metersPerTargetUnit : value;

    /// <summary>An area in the square of the spatial reference's linear unit in the area unit (its conversion factor to square metres).</summary>
    public static double ConvertArea(this double area, SpatialReference spatialReference, XtAreaUnits units)
    {
        if (MetersPerUnit(spatialReference?.Unit) is not double meters)
            return area;
        double factor = typeof(XtAreaUnits).GetField(units.ToString())?.GetCustomAttribute<ConversionFactorAttribute>()?.Factor ?? 0;
        return factor > 0 ? area * meters * meters / factor : area;
    }

    public static Geometry ToMapSpatialReference(this MapView mapView, Geometry geometry) => geometry.ProjectTo(mapView?.Map?.SpatialReference);
}
