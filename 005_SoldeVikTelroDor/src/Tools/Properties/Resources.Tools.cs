// Members of the resource class that the tools and their workers read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Tools.Properties
{
    internal sealed partial class Resources
    {
        public static string ErrorCouldNotGetDataset => ResourceManager.GetString(nameof(ErrorCouldNotGetDataset), resourceCulture);
        public static string ErrorInvalidExtent => ResourceManager.GetString(nameof(ErrorInvalidExtent), resourceCulture);
        public static string ErrorOutputFeatureClassIsInvalid => ResourceManager.GetString(nameof(ErrorOutputFeatureClassIsInvalid), resourceCulture);
        public static string InputToToolNeedsMoreThanOneCoincidentFeature => ResourceManager.GetString(nameof(InputToToolNeedsMoreThanOneCoincidentFeature), resourceCulture);
        public static string InputToToolNeedsMoreThanOneFeature => ResourceManager.GetString(nameof(InputToToolNeedsMoreThanOneFeature), resourceCulture);
        public static string FindMultipartInvalidExtentMessage => ResourceManager.GetString(nameof(FindMultipartInvalidExtentMessage), resourceCulture);
        public static string FindMultipartInvalidInputMessage => ResourceManager.GetString(nameof(FindMultipartInvalidInputMessage), resourceCulture);
        public static string FindMultipartResultMessage => ResourceManager.GetString(nameof(FindMultipartResultMessage), resourceCulture);
        public static string CutOffDistanceIsInvalid => ResourceManager.GetString(nameof(CutOffDistanceIsInvalid), resourceCulture);
        public static string CutOffDistanceMaxMustBeGreaterThanMin => ResourceManager.GetString(nameof(CutOffDistanceMaxMustBeGreaterThanMin), resourceCulture);
        public static string CutOffDistanceUnitsAreIncompatible => ResourceManager.GetString(nameof(CutOffDistanceUnitsAreIncompatible), resourceCulture);
        public static string OutputFeatureClassIsInvalid => ResourceManager.GetString(nameof(OutputFeatureClassIsInvalid), resourceCulture);
    }
}
