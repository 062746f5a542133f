namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the folders that a project search runs through (ItemDropProvider.GetTitle).
/// </summary>
internal static class Slot061
{
    public static string coms() => SoldeVik.TelroDor.UI.Tools.FindProjects.Resources.Folders_Caption;
}
