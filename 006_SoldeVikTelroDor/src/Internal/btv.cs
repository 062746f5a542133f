using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btv
    {
        public static void qiq(string value, string name) => ArgumentException.ThrowIfNullOrEmpty(value, name);
    }
}
