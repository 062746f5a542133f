using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder27411
{
    public static Envelope GetExtent(FeatureClass featureClass) => featureClass.GetExtent();
}
