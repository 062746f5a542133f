using SoldeVik.TelroDor.Logging;
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder476
    {
        public static void pxe(Exception exception, string title) => Logger.Error(exception, title);
    }
}
