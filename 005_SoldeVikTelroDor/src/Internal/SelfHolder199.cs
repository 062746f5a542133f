namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder199
{
    public static void fjiv(KmlPlacemark placemark, KmlSchema schema) => placemark.Style = schema;
}
