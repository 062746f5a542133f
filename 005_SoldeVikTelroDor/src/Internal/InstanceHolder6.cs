using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder6
{
    public static string Prepend(string text, string prefix) => text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? text : string.Concat(prefix, text);
}
