namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens geodatabase files (raster outputs).
/// </summary>
internal static class ExportFormats
{
    public static IDatastoreOpener Create() => new GeodatabaseFileOpener();
}
