using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XPath
    {
        public static bool IsDirectory(string path) => Directory.Exists(path);

        public static bool IsPathApplicationFile(string path) => File.Exists(path);

        public static string PathGetExtension(string path) => Path.GetExtension(path);

        public static string PathGetDirectoryName(string path) => Path.GetDirectoryName(path);

        // A folder that is itself a datastore (a file geodatabase) rather than a folder of files.
        public static bool IsDatastoreFolder(string parentFolder, string path)
            => Directory.Exists(path) && string.Equals(Path.GetExtension(path), ".gdb", StringComparison.OrdinalIgnoreCase);
    }
}
