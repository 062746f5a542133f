using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4212
{
    public static double dvpk(double value, Units units, SpatialReference spatialReference) =>
        value * UnitCatalog.GetConversionFactor(units) / spatialReference.Unit.ConversionFactor;
}
