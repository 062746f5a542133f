using System;

namespace SoldeVik.TelroDor.Internal;

internal static class KeyBuilder
{
    public static DateTime eqe(string label, string path) => SessionRegistry.GetSessionTime(label, path);
}
