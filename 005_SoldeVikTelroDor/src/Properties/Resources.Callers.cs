// Members of the resource class that its callers read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string ParameterValidationFailed => ResourceLookup.GetString(nameof(ParameterValidationFailed), resourceCulture);
    }
}
