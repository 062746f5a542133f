using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1992
    {
        public static void ser(string text) => Console.WriteLine(text);
    }
}
