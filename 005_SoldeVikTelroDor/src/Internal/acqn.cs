using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an item file's address relative to its KML document.
/// </summary>
internal static class acqn
{
    public static string efgo(FileReference.ItemTarget target) => string.IsNullOrEmpty(target.Folder) ? target.Name : Path.Combine(target.Folder, target.Name);
}
