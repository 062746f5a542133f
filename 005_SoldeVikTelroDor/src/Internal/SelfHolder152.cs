namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder152
{
    public static KmlSchema fjff(KmlFeature feature) => feature.Style;
}
