using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ValueConverter
    {
        public static double Convert(double value, Unit unit, SpatialReference spatialReference) => UnitConverter2.ConvertFromSpatialReference(value, unit, spatialReference);
    }
}
