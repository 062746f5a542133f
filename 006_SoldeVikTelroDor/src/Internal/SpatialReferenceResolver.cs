using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SpatialReferenceResolver
    {
        public static SpatialReference Resolve(string spatialReference, bool returnNullIfEmpty) => SpatialReferenceParser.ParseSpatialReference(spatialReference, returnNullIfEmpty);
    }
}
