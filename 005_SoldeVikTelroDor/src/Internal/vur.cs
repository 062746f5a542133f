using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a file exists in a folder.
/// </summary>
internal static class vur
{
    public static bool drpk(string folder, string name) => File.Exists(Path.Combine(folder, name));
}
