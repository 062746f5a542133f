using System.Diagnostics;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows a data source in the file explorer of the machine.
/// </summary>
internal static class SourceLoader
{
    /// <summary>
    /// Opens the file explorer with the path selected; a dataset inside a container (a table in a geodatabase)
    /// shows as its container, the nearest part of the path that stands on disk.
    /// </summary>
    public static void Load(string path)
    {
        string shown = path;
        while (!string.IsNullOrEmpty(shown) && !File.Exists(shown) && !Directory.Exists(shown))
            shown = Path.GetDirectoryName(shown);
        if (string.IsNullOrEmpty(shown))
            return;
        Process.Start(new ProcessStartInfo("explorer.exe", $"/select,\"{shown}\""));
    }
}
