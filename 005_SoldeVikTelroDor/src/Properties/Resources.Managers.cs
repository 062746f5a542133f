// Members of the resource class that the Edit in Excel commands read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string LicenseRequiredMessage => ResourceLookup.GetString(nameof(LicenseRequiredMessage), resourceCulture);
        internal static string ExcelNotInstalledMessage => ResourceLookup.GetString(nameof(ExcelNotInstalledMessage), resourceCulture);
        internal static string EditInExcelExportToolTitle => ResourceLookup.GetString(nameof(EditInExcelExportToolTitle), resourceCulture);
        internal static string EditInExcelExportToolError => ResourceLookup.GetString(nameof(EditInExcelExportToolError), resourceCulture);
    }
}
