namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The title of the Near tool's options page (features count and search radius).
/// </summary>
internal static class SingletonHolder1718
{
    public static string GetTitle() => UI.Properties.Resources.NearOptionsPage_DisplayName;
}
