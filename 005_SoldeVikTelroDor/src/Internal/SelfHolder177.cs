namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder177
{
    public static void fjhd(KmlFeature feature, ExtendedDataSet value) => feature.ExtendedData = value;
}
