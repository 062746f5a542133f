namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder160
{
    public static string fjfv(KmlFeature feature) => feature.Address;
}
