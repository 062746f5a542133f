using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class avp
    {
        public static string[] omc(string text, char separator, StringSplitOptions options) => text.Split(separator, options);
    }
}
