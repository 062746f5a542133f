using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2053
    {
        public static string vje(Uri uri) => uri.LocalPath;
    }
}
