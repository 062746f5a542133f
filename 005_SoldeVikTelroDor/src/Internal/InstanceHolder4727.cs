using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a path ends with an extension.
/// </summary>
internal static class InstanceHolder4727
{
    public static bool cuhs(string path, string extension, StringComparison comparison) => path.EndsWith(extension, comparison);
}
