namespace SoldeVik.TelroDor.Internal
{
    internal static class ExtendedDataAccessor
    {
        public static ExtendedDataContainer GetExtendedData(KmlFeature feature) => feature.ExtendedData;
    }
}
