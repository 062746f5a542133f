namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens folders of raster files (raster outputs).
/// </summary>
internal static class GridFormats
{
    public static IDatastoreOpener Create() => new DirectoryDatastoreOpener();
}
