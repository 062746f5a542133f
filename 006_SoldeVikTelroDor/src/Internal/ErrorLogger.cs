using System;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ErrorLogger
    {
        public static void Log(Exception exception) => Logger.Error(exception);
    }
}
