namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder07112
{
    public static string dtbs() => nameof(MapLayerInfo.FeatureDatasetName);
}
