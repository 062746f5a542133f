using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The current project.
/// </summary>
internal static class SingletonHolder3005
{
    public static Project cocx() => Project.Current;
}
