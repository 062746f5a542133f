using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class FeatureClassResolver2
{
    public static FeatureClass Resolve(FeatureSource source) => source.GetFeatureClass();
    public static FeatureClass GetFeatureClass(FeatureSource source) => source.GetFeatureClass();
}
