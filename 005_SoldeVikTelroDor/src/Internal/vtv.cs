using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The local path of a URI.
/// </summary>
internal static class vtv
{
    public static string drns(Uri uri) => uri.LocalPath;
}
