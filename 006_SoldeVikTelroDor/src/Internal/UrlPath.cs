using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class UrlPath
    {
        public static string GetExtension(string path) => Path.GetExtension(path);
    }
}
