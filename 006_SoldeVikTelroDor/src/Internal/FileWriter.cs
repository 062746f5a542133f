using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FileWriter
    {
        public static void oep(object value, string name) => ArgumentNullException.ThrowIfNull(value, name);
    }
}
