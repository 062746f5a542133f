using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ErrorMessageFormatter
    {
        public static string Format(Exception exception) => exception.Message;
    }
}
