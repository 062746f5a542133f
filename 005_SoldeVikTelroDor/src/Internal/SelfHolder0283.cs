using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0283
{
    public static void dvxy(LinearUnitParameter parameter, SpatialReference spatialReference) => parameter.ApplySpatialReference(spatialReference);

    public static void SetSpatialReference(LinearUnitParameter parameter, SpatialReference spatialReference) => parameter.ApplySpatialReference(spatialReference);
}
