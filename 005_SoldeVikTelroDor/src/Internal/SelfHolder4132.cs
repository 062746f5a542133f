using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4132
{
    public static bool IsProjected(SpatialReference spatialReference) => spatialReference != null && spatialReference.IsProjected;
}
