using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder00712
{
    public static FeatureLayer FindLayer(FeatureSource source) => source.FeatureLayer;
}
