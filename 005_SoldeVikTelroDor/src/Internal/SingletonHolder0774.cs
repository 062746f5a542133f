using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the address of a folder.
/// </summary>
internal static class SingletonHolder0774
{
    public static Uri cnlt(string path) => new Uri(path);
}
