using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells the kinds of source paths apart.
/// </summary>
internal static class PathUtils
{
    /// <summary>Whether the path is a web address (a service), which has no folder on disk.</summary>
    public static bool IsWebPath(string path) =>
        Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
}
