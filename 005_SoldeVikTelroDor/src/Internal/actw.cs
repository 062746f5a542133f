using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class actw
{
    public static void efng(string path, bool recursive) => Directory.Delete(path, recursive);
}
