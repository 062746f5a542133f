namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The title of the fishnet window's options page.
/// </summary>
internal static class InstanceHolder1649
{
    public static string GetTitle() => UI.Properties.Resources.OptionsPageTitle;
}
