using System;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;

namespace SoldeVik.TelroDor.Internal;

internal static class PackUriExtensions
{
    public static Uri GetPackUri(this Assembly assembly, string relativeOrAbsoluteUri)
    {
        if (assembly == null)
            throw new ArgumentNullException(nameof(assembly));
        if (string.IsNullOrEmpty(relativeOrAbsoluteUri))
            throw new ArgumentNullException(nameof(relativeOrAbsoluteUri));
        return new Uri($"pack://application:,,,/{assembly.GetName().Name};component/{relativeOrAbsoluteUri}", UriKind.Absolute);
    }
}
