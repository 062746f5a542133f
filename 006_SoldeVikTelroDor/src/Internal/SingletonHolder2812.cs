using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2812
    {
        public static FormatException CreateException(string message) => new FormatException(message);
    }
}
