// Members of the resource class that the definition query menu reads and no designer file of the part holds; the resources
// are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string DefinitionQueryMenuCaption => ResourceLookup.GetString(nameof(DefinitionQueryMenuCaption), resourceCulture);
        internal static string DefinitionQueryFromSelectionCaption => ResourceLookup.GetString(nameof(DefinitionQueryFromSelectionCaption), resourceCulture);
        internal static string DefinitionQueryFromSelectionTooltip => ResourceLookup.GetString(nameof(DefinitionQueryFromSelectionTooltip), resourceCulture);
        internal static string DefinitionQueryNoneCaption => ResourceLookup.GetString(nameof(DefinitionQueryNoneCaption), resourceCulture);
        internal static string DefinitionQueryNoneTooltip => ResourceLookup.GetString(nameof(DefinitionQueryNoneTooltip), resourceCulture);
    }
}
