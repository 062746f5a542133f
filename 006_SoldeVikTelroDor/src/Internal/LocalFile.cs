using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class LocalFile
    {
        public static bool Exists(string path) => File.Exists(path);
    }
}
