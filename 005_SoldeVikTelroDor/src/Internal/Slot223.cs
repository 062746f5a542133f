using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates a temporary file and hands back its path.
/// </summary>
internal static class Slot223
{
    public static string GetTempFileName() => Path.GetTempFileName();
}
