using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ContentValidator
    {
        public static bool Exists(string path) => File.Exists(path);
    }
}
