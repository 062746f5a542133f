using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class Assert
    {
        public static void NotNull(object value, string name) => ArgumentNullException.ThrowIfNull(value, name);
    }
}
