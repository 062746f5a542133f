using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1598
{
    public static string Compose(string path1, string path2, string path3) => Path.Combine(path1, path2, path3);
}
