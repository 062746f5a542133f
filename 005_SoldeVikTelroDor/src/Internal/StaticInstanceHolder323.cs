using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Deletes a file.
/// </summary>
internal static class StaticInstanceHolder323
{
    public static void DeleteFile(string path) => File.Delete(path);
}
