using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder09312
{
    public static SpatialReference dtdk(FeatureClass featureClass) => featureClass.GetDefinition().GetSpatialReference();
}
