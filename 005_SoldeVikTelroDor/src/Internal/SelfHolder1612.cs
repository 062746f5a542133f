namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a datastore opener opens the workspace at a path.
/// </summary>
internal static class SelfHolder1612
{
    public static bool Matches(IDatastoreOpener opener, string path) => opener.CanOpen(path);
}
