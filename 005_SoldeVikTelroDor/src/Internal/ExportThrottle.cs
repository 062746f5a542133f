namespace SoldeVik.TelroDor.Internal;

internal static class ExportThrottle
{
    public static KmlFeature egwc(KmlFeature feature) => feature.Parent;
}
