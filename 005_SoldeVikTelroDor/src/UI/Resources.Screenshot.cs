// Members of the resource class that the screenshot option reads and no designer file of the part holds; the resources
// are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.UI
{
    internal sealed partial class Resources
    {
        internal static string PngImage => ResourceManager.GetString(nameof(PngImage), resourceCulture);
        internal static string AllFiles => ResourceManager.GetString(nameof(AllFiles), resourceCulture);
        internal static string SelectImageFileMessage => ResourceManager.GetString(nameof(SelectImageFileMessage), resourceCulture);
        internal static string SavingScreenshotErrorMessage => ResourceManager.GetString(nameof(SavingScreenshotErrorMessage), resourceCulture);
        internal static string ScreenshotErrorMessage => ResourceManager.GetString(nameof(ScreenshotErrorMessage), resourceCulture);
        internal static string CopyScreenshotErrorMessage => ResourceManager.GetString(nameof(CopyScreenshotErrorMessage), resourceCulture);
    }
}
