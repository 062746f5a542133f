using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2043
    {
        public static Uri vjc(string uri) => new Uri(uri);
    }
}
