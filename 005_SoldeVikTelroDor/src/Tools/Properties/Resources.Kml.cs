// Members of the resource class that the KML export and import workers read and no designer file of the part holds; the resources are
// absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Tools.Properties
{
    internal sealed partial class Resources
    {
        internal static string KmlNotSupportedCrs => ResourceManager.GetString(nameof(KmlNotSupportedCrs), resourceCulture);
        internal static string KmlExportProgress => ResourceManager.GetString(nameof(KmlExportProgress), resourceCulture);
        internal static string KmlImportReading => ResourceManager.GetString(nameof(KmlImportReading), resourceCulture);
        internal static string KmlImportProgress => ResourceManager.GetString(nameof(KmlImportProgress), resourceCulture);
    }
}
