using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An area in an area unit in the square of the spatial reference's linear unit.
/// </summary>
internal static class SharedInstanceHolder150
{
    public static double ConvertArea(double area, XtAreaUnits units, SpatialReference spatialReference) => area / 1d.ConvertArea(spatialReference, units);
}
