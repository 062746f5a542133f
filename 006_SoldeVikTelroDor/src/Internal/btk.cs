using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btk
    {
        // The folder of the written marker images as the KML file links it: its name beside the file.
        public static string qhu(string folder) => Path.GetFileName(folder);
    }
}
