using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SpatialReferenceUnitExtensions
    {
        public static double MetersPerUnit(this SpatialReference spatialReference) => spatialReference.Unit.ConversionFactor;
    }
}
