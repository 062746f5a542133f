using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a file exists.
/// </summary>
internal static class Slot243
{
    public static bool cpas(string path) => File.Exists(path);
}
