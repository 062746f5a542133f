using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The path the catalog's left panel opens on: the project's home folder.
/// </summary>
internal static class Slot121
{
    public static string cori(Project project) => project?.HomeFolderPath;
}
