namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the export's temporary folder.
/// </summary>
internal static class acuh
{
    public static string efoc() => RasterKmlExporter.CreateTempDirectory();
}
