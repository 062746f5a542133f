// Members of the resource class that the commands (their Items) read and no designer file of the part holds; the resources
// are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.UI
{
    internal sealed partial class Resources
    {
        internal static string ToggleDefinitionQueryCaption => ResourceManager.GetString(nameof(ToggleDefinitionQueryCaption), resourceCulture);
        internal static string ToggleDefinitionQueryTooltip => ResourceManager.GetString(nameof(ToggleDefinitionQueryTooltip), resourceCulture);
    }
}
