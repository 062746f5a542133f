// Members of the resource class that the polygon and overlay tools and their workers read and no designer file of the part holds;
// the resources are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Tools.Properties
{
    internal sealed partial class Resources
    {
        public static string EliminateSlivers_CollectingSlivers => ResourceManager.GetString(nameof(EliminateSlivers_CollectingSlivers), resourceCulture);
        public static string EliminateSlivers_FindingNeighbors => ResourceManager.GetString(nameof(EliminateSlivers_FindingNeighbors), resourceCulture);
        public static string EliminateSlivers_Validation_Error_OutputSameAsInput => ResourceManager.GetString(nameof(EliminateSlivers_Validation_Error_OutputSameAsInput), resourceCulture);
        public static string EliminateSlivers_Validation_Error_PercentageAreaOriginOrNoIdField => ResourceManager.GetString(nameof(EliminateSlivers_Validation_Error_PercentageAreaOriginOrNoIdField), resourceCulture);
        public static string EliminateSlivers_Validation_Error_ShapeFactorOutOfRange => ResourceManager.GetString(nameof(EliminateSlivers_Validation_Error_ShapeFactorOutOfRange), resourceCulture);
        public static string EliminateSlivers_Validation_Warning_InputSpatialReferenceGeographic => ResourceManager.GetString(nameof(EliminateSlivers_Validation_Warning_InputSpatialReferenceGeographic), resourceCulture);
        public static string EliminateSlivers_Validation_Warning_MetersProjection => ResourceManager.GetString(nameof(EliminateSlivers_Validation_Warning_MetersProjection), resourceCulture);
        public static string EliminateSlivers_WritingFeatures => ResourceManager.GetString(nameof(EliminateSlivers_WritingFeatures), resourceCulture);
        public static string FailedToReadWeightedThiessenPolygonsToolInputFeatures => ResourceManager.GetString(nameof(FailedToReadWeightedThiessenPolygonsToolInputFeatures), resourceCulture);
        public static string FuzzyTableMatchingToleranceDisplayName => ResourceManager.GetString(nameof(FuzzyTableMatchingToleranceDisplayName), resourceCulture);
        public static string InputFeaturesDisplayName => ResourceManager.GetString(nameof(InputFeaturesDisplayName), resourceCulture);
        public static string InvalidTolerance => ResourceManager.GetString(nameof(InvalidTolerance), resourceCulture);
        public static string InvalidWeightedThiessenPolygonsToolParameterValueExtent => ResourceManager.GetString(nameof(InvalidWeightedThiessenPolygonsToolParameterValueExtent), resourceCulture);
        public static string InvalidWeightedThiessenPolygonsToolParameterValueOutputFeatureClass => ResourceManager.GetString(nameof(InvalidWeightedThiessenPolygonsToolParameterValueOutputFeatureClass), resourceCulture);
        public static string OutputFeatureClassDisplayName => ResourceManager.GetString(nameof(OutputFeatureClassDisplayName), resourceCulture);
        public static string OutputSameAsOverlay => ResourceManager.GetString(nameof(OutputSameAsOverlay), resourceCulture);
        public static string OverlayFeaturesDisplayName => ResourceManager.GetString(nameof(OverlayFeaturesDisplayName), resourceCulture);
        public static string OverlayFeaturesSameAsInput => ResourceManager.GetString(nameof(OverlayFeaturesSameAsInput), resourceCulture);
        public static string ValueOutOfRangeFormat => ResourceManager.GetString(nameof(ValueOutOfRangeFormat), resourceCulture);
        public static string WeightedThiessenPolygonsToolNotEnoughPoints => ResourceManager.GetString(nameof(WeightedThiessenPolygonsToolNotEnoughPoints), resourceCulture);
        public static string WeightedThiessenPolygonsToolNotEnoughPointsInExtent => ResourceManager.GetString(nameof(WeightedThiessenPolygonsToolNotEnoughPointsInExtent), resourceCulture);
        public static string SelectionExtentInvalidInputMessage => ResourceManager.GetString(nameof(SelectionExtentInvalidInputMessage), resourceCulture);
        public static string SelectionExtentTooSmallGeometryMessage => ResourceManager.GetString(nameof(SelectionExtentTooSmallGeometryMessage), resourceCulture);
        public static string SelectionExtentNotAPolygonMessage => ResourceManager.GetString(nameof(SelectionExtentNotAPolygonMessage), resourceCulture);
        public static string SelectionExtentTooBigGeometryMessage => ResourceManager.GetString(nameof(SelectionExtentTooBigGeometryMessage), resourceCulture);
        public static string SelectionExtentCancelledMessage => ResourceManager.GetString(nameof(SelectionExtentCancelledMessage), resourceCulture);
        public static string FillHoles_NullGeometryMessage => ResourceManager.GetString(nameof(FillHoles_NullGeometryMessage), resourceCulture);
        public static string FillHoles_EmptyGeometryMessage => ResourceManager.GetString(nameof(FillHoles_EmptyGeometryMessage), resourceCulture);
        public static string FillHoles_Warning_InputSpatialReferenceGeographic => ResourceManager.GetString(nameof(FillHoles_Warning_InputSpatialReferenceGeographic), resourceCulture);
        public static string FillHoles_Warning_MetersProjection => ResourceManager.GetString(nameof(FillHoles_Warning_MetersProjection), resourceCulture);
        public static string MsgOutputSameAsInput => ResourceManager.GetString(nameof(MsgOutputSameAsInput), resourceCulture);
        public static string MsgInvalidMaxDistance => ResourceManager.GetString(nameof(MsgInvalidMaxDistance), resourceCulture);
        public static string WARNING_SELECT_POLYGON => ResourceManager.GetString(nameof(WARNING_SELECT_POLYGON), resourceCulture);
        public static string LOD_INVALID_MESSAGE => ResourceManager.GetString(nameof(LOD_INVALID_MESSAGE), resourceCulture);
        public static string InvalidInputTypeMsg => ResourceManager.GetString(nameof(InvalidInputTypeMsg), resourceCulture);
        public static string NoSelectedInputMsg => ResourceManager.GetString(nameof(NoSelectedInputMsg), resourceCulture);
        public static string OutputMustBeInSameWorkspace => ResourceManager.GetString(nameof(OutputMustBeInSameWorkspace), resourceCulture);
        public static string MustBePolygon => ResourceManager.GetString(nameof(MustBePolygon), resourceCulture);
    }
}
