/*
 * Static helpers that check and repair URL strings with System.Uri, and that test whether a string
 * is a well-formed URI naming an existing file.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.IO;

internal static class UriHelper
{
    public static string Normalize(string url)
    {
        if (url is null)
            return null;
        if (url.Length == 0)
            return null;
        var hasProtocol = url.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase)
            || url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase);
        if (!hasProtocol)
            return null;
        // Input that already parses is returned as is; otherwise UriBuilder rebuilds it, and a
        // format error yields null.
        if (IsValid(url))
            return url;
        try
        {
            return new UriBuilder(url).Uri.ToString();
        }
        catch (UriFormatException)
        {
            return null;
        }
    }

    public static bool IsValid(string url)
    {
        try { new Uri(url); return true; }
        catch (UriFormatException) { return false; }
    }

    public static bool IsSafeUri(string textContent)
    {
        try
        {
            var uri = new Uri(textContent);
            if (!uri.IsWellFormedOriginalString())
                return false;
            // This is only reached for a well-formed string, and that same text must also exist as
            // a file path.
            return File.Exists(textContent);
        }
        catch (UriFormatException)
        {
            return false;
        }
    }
}
