using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The path the catalog's right panel opens on: the project's default geodatabase.
/// </summary>
internal static class Slot122
{
    public static string cork(Project project) => project?.DefaultGeodatabasePath;
}
