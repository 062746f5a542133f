using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class CommonBP
    {
        public static bool HasExtension(string path, string extension)
            => !string.IsNullOrEmpty(path) && string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase);
    }
}
