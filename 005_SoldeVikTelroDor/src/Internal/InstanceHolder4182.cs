namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a file reference's path.
/// </summary>
internal static class InstanceHolder4182
{
    public static string eemo(FileReference file) => file.FullPath;
}
