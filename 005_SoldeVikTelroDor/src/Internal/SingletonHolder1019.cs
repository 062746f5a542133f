using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates a file.
/// </summary>
internal static class SingletonHolder1019
{
    public static FileStream Create(string path) => File.Create(path);

    public static FileStream dijk(string path) => File.Create(path);
}
