using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a name can be a file name in a folder.
/// </summary>
internal static class vuf
{
    public static bool drom(string folder, string name) => !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
}
