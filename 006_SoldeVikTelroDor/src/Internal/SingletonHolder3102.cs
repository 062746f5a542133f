using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3102
    {
        public static void sng(string text) => Console.Write(text);
    }
}
