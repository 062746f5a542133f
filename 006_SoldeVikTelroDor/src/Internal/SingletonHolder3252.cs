using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3252
    {
        public static void sok(string path) => File.Delete(path);
    }
}
