using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder291
    {
        public static ArgumentException CreateArgumentException(string message, string paramName) => new ArgumentException(message, paramName);

    }
}
