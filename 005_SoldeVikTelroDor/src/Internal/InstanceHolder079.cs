using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder079
{
    public static SpatialReference eang(Envelope extent) => extent.SpatialReference;
}
