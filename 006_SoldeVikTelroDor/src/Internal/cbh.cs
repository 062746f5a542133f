using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cbh
    {
        public static string qxo(string path) => Path.GetDirectoryName(path);
    }
}
