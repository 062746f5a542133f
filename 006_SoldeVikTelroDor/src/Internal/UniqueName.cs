using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class UniqueName
    {
        public static string Create() => Guid.NewGuid().ToString();
    }
}
