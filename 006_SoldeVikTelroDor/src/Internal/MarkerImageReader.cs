using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MarkerImageReader
    {
        public static string Read(string path) => Path.GetFileName(path);
    }
}
