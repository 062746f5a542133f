using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4152
{
    public static bool IsGeographic(SpatialReference spatialReference) => spatialReference != null && spatialReference.IsGeographic;
}
