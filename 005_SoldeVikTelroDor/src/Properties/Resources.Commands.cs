// Members of the resource class that issue 17's commands read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string DtaSourceProgressorText => ResourceLookup.GetString(nameof(DtaSourceProgressorText), resourceCulture);
        internal static string DtaSourceProgressorCaption => ResourceLookup.GetString(nameof(DtaSourceProgressorCaption), resourceCulture);
    }
}
