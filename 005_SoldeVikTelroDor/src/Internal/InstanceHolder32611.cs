using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder32611
{
    public static SpatialReference dtvi(SpatialReference spatialReference, double resolution)
    {
        var builder = new SpatialReferenceBuilder(spatialReference) { XYResolution = resolution };
        return builder.ToSpatialReference();
    }
}
