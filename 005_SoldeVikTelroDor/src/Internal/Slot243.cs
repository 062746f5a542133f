using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a file exists.
/// </summary>
internal static class Slot243
{
    public static bool FileExists(string path) => File.Exists(path);
}
