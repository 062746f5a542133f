namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder169
{
    public static void fjgn(KmlFeature feature, KmlTimePrimitive value) => feature.Point = value;
}
