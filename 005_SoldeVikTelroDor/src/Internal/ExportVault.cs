namespace SoldeVik.TelroDor.Internal;

internal static class ExportVault
{
    public static string egwe(KmlFeature feature) => feature.Path;
}
