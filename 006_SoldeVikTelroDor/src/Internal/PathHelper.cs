using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PathHelper
    {
        public static string Normalize(string path) => Path.GetFullPath(path);
    }
}
