using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the tool windows' customize option, looked up by its name in the part's UI resources.
/// </summary>
internal static class CustomizeOptionText
{
    public static string GetText() => Resources.ResourceManager.GetString(nameof(CustomizeOptionText), Resources.Culture);
}
