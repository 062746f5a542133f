/*
 * Builds a SpatialReference from text. Null or empty input gives null, or the reference built from
 * 0 when returnNullIfEmpty is false, and other text goes to the string overload of
 * CreateSpatialReference.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SpatialReferenceParser
{
    public static SpatialReference ParseSpatialReference(string spatialReference, bool returnNullIfEmpty = true)
    {
        if (string.IsNullOrEmpty(spatialReference))
        {
            if (returnNullIfEmpty)
            {
                return null;
            }

            return SpatialReferenceBuilder.CreateSpatialReference(0);
        }

        return SpatialReferenceBuilder.CreateSpatialReference(spatialReference);
    }
}
