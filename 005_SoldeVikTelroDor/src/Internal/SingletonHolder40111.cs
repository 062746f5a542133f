using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder40111
{
    public static double dync(double value, Unit unit, SpatialReference spatialReference) =>
        unit == null || spatialReference?.Unit == null ? value : value * unit.ConversionFactor / spatialReference.Unit.ConversionFactor;
}
