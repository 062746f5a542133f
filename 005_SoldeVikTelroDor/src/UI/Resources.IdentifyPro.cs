// Members of the resource class that Identify Pro's view model reads (its error titles) and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.UI
{
    internal sealed partial class Resources
    {
        internal static string ExAddToTocItem => ResourceManager.GetString(nameof(ExAddToTocItem), resourceCulture);
        internal static string UpdateTocItemError => ResourceManager.GetString(nameof(UpdateTocItemError), resourceCulture);
    }
}
