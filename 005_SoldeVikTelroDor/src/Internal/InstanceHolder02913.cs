using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder02913
{
    public static FeatureClass dsym(FeatureClass featureClass) => featureClass.GetBaseFeatureClass();
}
