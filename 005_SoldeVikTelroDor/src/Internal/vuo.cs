using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a file path fits the file system's path length.
/// </summary>
internal static class vuo
{
    public static bool drpe(string folder, string name) => Path.Combine(folder, name).Length < 260;
}
