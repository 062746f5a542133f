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
        public static string FindProjects_PathNotFound => ResourceManager.GetString(nameof(FindProjects_PathNotFound), resourceCulture);
        public static string Project_FolderFilter_Comment => ResourceManager.GetString(nameof(Project_FolderFilter_Comment), resourceCulture);
        public static string Project_FolderPath_Comment => ResourceManager.GetString(nameof(Project_FolderPath_Comment), resourceCulture);
        public static string Xml_LogStatistics_Xslt => ResourceManager.GetString(nameof(Xml_LogStatistics_Xslt), resourceCulture);
        public static string CutOffDistanceIsInvalid => ResourceManager.GetString(nameof(CutOffDistanceIsInvalid), resourceCulture);
        public static string CutOffDistanceMaxMustBeGreaterThanMin => ResourceManager.GetString(nameof(CutOffDistanceMaxMustBeGreaterThanMin), resourceCulture);
        public static string CutOffDistanceUnitsAreIncompatible => ResourceManager.GetString(nameof(CutOffDistanceUnitsAreIncompatible), resourceCulture);
        public static string OutputFeatureClassIsInvalid => ResourceManager.GetString(nameof(OutputFeatureClassIsInvalid), resourceCulture);
        public static string XFISHNET_FACTORY_INVALID => ResourceManager.GetString(nameof(XFISHNET_FACTORY_INVALID), resourceCulture);
        public static string XFishnet_HEXAGON_ANGLE_ERROR => ResourceManager.GetString(nameof(XFishnet_HEXAGON_ANGLE_ERROR), resourceCulture);
        public static string XFISHNET_INSCRIBED_CIRCLE_4_PLANAR => ResourceManager.GetString(nameof(XFISHNET_INSCRIBED_CIRCLE_4_PLANAR), resourceCulture);
        public static string XFISHNET_RADIUS_INVALID => ResourceManager.GetString(nameof(XFISHNET_RADIUS_INVALID), resourceCulture);
        public static string XFISHNET_AREA_INVALID => ResourceManager.GetString(nameof(XFISHNET_AREA_INVALID), resourceCulture);
        public static string AngularFormatRequiresGeographicReference => ResourceManager.GetString(nameof(AngularFormatRequiresGeographicReference), resourceCulture);
        public static string InputFeaturesAreInvalid => ResourceManager.GetString(nameof(InputFeaturesAreInvalid), resourceCulture);
        public static string InvalidExtentMessage => ResourceManager.GetString(nameof(InvalidExtentMessage), resourceCulture);
        public static string InvalidOutputFeatureClass => ResourceManager.GetString(nameof(InvalidOutputFeatureClass), resourceCulture);
        public static string MessageOutputNotValid => ResourceManager.GetString(nameof(MessageOutputNotValid), resourceCulture);
        public static string MsgInputFeaturesInvalid => ResourceManager.GetString(nameof(MsgInputFeaturesInvalid), resourceCulture);
        public static string MsgOutputSRCannotBeUnknown => ResourceManager.GetString(nameof(MsgOutputSRCannotBeUnknown), resourceCulture);
        public static string NegativeMinDistanceMessage => ResourceManager.GetString(nameof(NegativeMinDistanceMessage), resourceCulture);
        public static string OutputMatchesInputMessage => ResourceManager.GetString(nameof(OutputMatchesInputMessage), resourceCulture);
        public static string OutputSameAsInput => ResourceManager.GetString(nameof(OutputSameAsInput), resourceCulture);
        public static string IntersectionPointsValidationError => ResourceManager.GetString(nameof(IntersectionPointsValidationError), resourceCulture);
        public static string PointsNumberOutOfRangeMessage => ResourceManager.GetString(nameof(PointsNumberOutOfRangeMessage), resourceCulture);
        public static string PointsNumberTypeNotSupportedMessage => ResourceManager.GetString(nameof(PointsNumberTypeNotSupportedMessage), resourceCulture);
        public static string Polylines2polygonsTool_ErrorTryingToGetLabelFieldForFeatureSource => ResourceManager.GetString(nameof(Polylines2polygonsTool_ErrorTryingToGetLabelFieldForFeatureSource), resourceCulture);
        public static string PolylinesToPolygonsToolParameter_ErrorInvalidSelectedInputLabelPointFeatures => ResourceManager.GetString(nameof(PolylinesToPolygonsToolParameter_ErrorInvalidSelectedInputLabelPointFeatures), resourceCulture);
        public static string PolylinesToPolygonsToolParameter_ErrorLabelPointsMustBeAssociatedWithPopulatedLabelField => ResourceManager.GetString(nameof(PolylinesToPolygonsToolParameter_ErrorLabelPointsMustBeAssociatedWithPopulatedLabelField), resourceCulture);
        public static string RandomSamplingPoints_Running => ResourceManager.GetString(nameof(RandomSamplingPoints_Running), resourceCulture);
        public static string RandomizationLevelOutOfRangeMessage => ResourceManager.GetString(nameof(RandomizationLevelOutOfRangeMessage), resourceCulture);
        public static string SegmentCountTooSmall => ResourceManager.GetString(nameof(SegmentCountTooSmall), resourceCulture);
        public static string SegmentDistanceTooSmall => ResourceManager.GetString(nameof(SegmentDistanceTooSmall), resourceCulture);
        public static string SpatialReferenceTypeMismatch => ResourceManager.GetString(nameof(SpatialReferenceTypeMismatch), resourceCulture);
        public static string SplitLayerSameAsInput => ResourceManager.GetString(nameof(SplitLayerSameAsInput), resourceCulture);
        public static string ToleranceNegative => ResourceManager.GetString(nameof(ToleranceNegative), resourceCulture);
        public static string ValueMustBeGreaterThanMessage => ResourceManager.GetString(nameof(ValueMustBeGreaterThanMessage), resourceCulture);
        public static string OperationCancelled => ResourceManager.GetString(nameof(OperationCancelled), resourceCulture);
        public static string SkippedFeaturesMessage => ResourceManager.GetString(nameof(SkippedFeaturesMessage), resourceCulture);
        public static string ToolProcessWarningsText => ResourceManager.GetString(nameof(ToolProcessWarningsText), resourceCulture);
    }
}
