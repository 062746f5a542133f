using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XFile
    {
        public static bool HasExtension(string path, string extension, StringComparison comparison)
            => string.Equals(Path.GetExtension(path), extension, comparison);
    }
}
