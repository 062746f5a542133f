namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder06912
{
    public static string dtbo() => nameof(MapLayerInfo.FeatureClassType);
}
