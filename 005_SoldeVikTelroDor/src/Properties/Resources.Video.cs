// The training videos' URL list embedded into the add-in (read by VideoUrlCache); the resources are absent, so it returns what the part's
// resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string VideoUrls => ResourceLookup.GetString(nameof(VideoUrls), resourceCulture);
    }
}
