using SoldeVik.TelroDor.Objects.Geometry;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder23012
{
    public static SpatialReference ToSpatialReference(ISpatialReference spatialReference) => EnvelopeExtractor.Unwrap<SpatialReference>(spatialReference);
}
