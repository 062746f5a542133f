/*
 * Opens a path through the operating system shell, so documents open with their associated
 * program, and does nothing for null, empty or whitespace input.
 */
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal;

internal static class ProcessLauncher
{
    public static void Start(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return;
        }

        ProcessStartInfo procInfo = new();
        procInfo.FileName = path;
        procInfo.UseShellExecute = true;
        Process.Start(procInfo);
    }
}
