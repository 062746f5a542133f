// Members of the resource class that the conversion, export and import tools' pages read and no designer file of the part holds; the resources
// are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.UI
{
    internal sealed partial class Resources
    {
        internal static string ExportCoordinatesOptionsTitle => ResourceManager.GetString(nameof(ExportCoordinatesOptionsTitle), resourceCulture);
        internal static string StartTimeFieldLabel => ResourceManager.GetString(nameof(StartTimeFieldLabel), resourceCulture);
        internal static string EndTimeFieldLabel => ResourceManager.GetString(nameof(EndTimeFieldLabel), resourceCulture);
    }
}
