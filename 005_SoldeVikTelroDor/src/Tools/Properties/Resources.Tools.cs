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
        public static string XFISHNET_FACTORY_INVALID => ResourceManager.GetString(nameof(XFISHNET_FACTORY_INVALID), resourceCulture);
        public static string XFishnet_HEXAGON_ANGLE_ERROR => ResourceManager.GetString(nameof(XFishnet_HEXAGON_ANGLE_ERROR), resourceCulture);
        public static string XFISHNET_INSCRIBED_CIRCLE_4_PLANAR => ResourceManager.GetString(nameof(XFISHNET_INSCRIBED_CIRCLE_4_PLANAR), resourceCulture);
        public static string XFISHNET_RADIUS_INVALID => ResourceManager.GetString(nameof(XFISHNET_RADIUS_INVALID), resourceCulture);
        public static string XFISHNET_AREA_INVALID => ResourceManager.GetString(nameof(XFISHNET_AREA_INVALID), resourceCulture);
    }
}
