namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an item file's path.
/// </summary>
internal static class actd
{
    public static string eflu(FileReference.ItemTarget target) => target.FullPath;
}
