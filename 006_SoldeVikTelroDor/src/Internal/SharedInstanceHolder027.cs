using SoldeVik.TelroDor.Logging;
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder027
    {
        public static void tgy(Exception exception, string title) => Logger.Error(exception, title);
    }
}
