using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4222
{
    public static double dvpm(double value, SpatialReference spatialReference, Units units) =>
        value * spatialReference.Unit.ConversionFactor / UnitCatalog.GetConversionFactor(units);
}
