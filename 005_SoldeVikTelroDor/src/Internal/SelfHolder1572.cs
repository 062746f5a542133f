namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens enterprise geodatabases through their connection files (raster outputs).
/// </summary>
internal static class SelfHolder1572
{
    public static IDatastoreOpener Create() => new GdbDatastoreOpener();
}
