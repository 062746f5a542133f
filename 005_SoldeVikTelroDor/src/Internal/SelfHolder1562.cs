namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens file geodatabases (raster outputs).
/// </summary>
internal static class SelfHolder1562
{
    public static IDatastoreOpener Create() => new FileGeodatabaseProvider();
}
