using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0273
{
    public static SpatialReference GetSpatialReference(SourceItemList parameter) => parameter.GetSpatialReference();
}
