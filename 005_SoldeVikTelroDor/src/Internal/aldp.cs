namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text shown for a datastore source: its path.
/// </summary>
internal static class aldp
{
    public static string ewgv(DatastoreSource source) => source.DataSourcePath;
}
