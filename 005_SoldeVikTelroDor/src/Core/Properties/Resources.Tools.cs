// Members of the resource class that the tools and their workers read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Core.Properties
{
    internal sealed partial class Resources
    {
        public static string MsgInputFeaturesInvalid => ResourceStore.GetString(nameof(MsgInputFeaturesInvalid), resourceCulture);
        public static string MsgOutputSRCannotBeUnknown => ResourceStore.GetString(nameof(MsgOutputSRCannotBeUnknown), resourceCulture);
    }
}
