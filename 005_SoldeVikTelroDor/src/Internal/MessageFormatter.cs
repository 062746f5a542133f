using System;

namespace SoldeVik.TelroDor.Internal;

internal static class MessageFormatter
{
    public static string dqeo(IFormatProvider provider, string format, object[] values) => string.Format(provider, format, values);
}
