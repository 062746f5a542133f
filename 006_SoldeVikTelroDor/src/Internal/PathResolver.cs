using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PathResolver
    {
        // A link whose file is not found as written is tried again with its escaped characters (%20, ...) decoded.
        public static string Resolve(string href) => Uri.UnescapeDataString(href);
    }
}
