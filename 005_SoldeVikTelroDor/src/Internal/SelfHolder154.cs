namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder154
{
    public static ExtendedDataSet fjfj(KmlFeature feature) => feature.ExtendedData;
}
