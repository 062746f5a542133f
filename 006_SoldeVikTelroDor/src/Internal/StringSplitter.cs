using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringSplitter
    {
        public static string[] Split(string text, char separator, StringSplitOptions options) => text.Split(separator, options);
    }
}
