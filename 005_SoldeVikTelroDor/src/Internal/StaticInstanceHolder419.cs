using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder419
{
    public static DirectoryInfo crbw(string path) => Directory.CreateDirectory(path);
}
