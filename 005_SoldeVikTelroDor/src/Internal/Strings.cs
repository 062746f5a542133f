using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.UI.Dialogs;

/// <summary>
/// Looks up the dialogs' captions and messages by their resource names in the part's UI resources.
/// </summary>
internal static class Strings
{
    public static string Undefined => Resources.ResourceManager.GetString(nameof(Undefined), Resources.Culture);

    public static string OK => Resources.ResourceManager.GetString(nameof(OK), Resources.Culture);

    public static string REPORT => Resources.ResourceManager.GetString(nameof(REPORT), Resources.Culture);

    public static string MSG_Done => Resources.ResourceManager.GetString(nameof(MSG_Done), Resources.Culture);

    public static string MSG_OpenOutputFolder => Resources.ResourceManager.GetString(nameof(MSG_OpenOutputFolder), Resources.Culture);

    public static string PleaseWaitAMomentMessage => Resources.ResourceManager.GetString(nameof(PleaseWaitAMomentMessage), Resources.Culture);

    public static string ErrorRunningTool => Resources.ResourceManager.GetString(nameof(ErrorRunningTool), Resources.Culture);

    public static string ErrorTitle => Resources.ResourceManager.GetString(nameof(ErrorTitle), Resources.Culture);

    public static string ToolExecutionFailedMessage => Resources.ResourceManager.GetString(nameof(ToolExecutionFailedMessage), Resources.Culture);

    public static string ValidationErrorTitle => Resources.ResourceManager.GetString(nameof(ValidationErrorTitle), Resources.Culture);

    public static string SettingWarningTitle => Resources.ResourceManager.GetString(nameof(SettingWarningTitle), Resources.Culture);

    public static string SuccessText => Resources.ResourceManager.GetString(nameof(SuccessText), Resources.Culture);

    public static string ConfirmCancelTitle => Resources.ResourceManager.GetString(nameof(ConfirmCancelTitle), Resources.Culture);

    public static string ConfirmCancelMessage => Resources.ResourceManager.GetString(nameof(ConfirmCancelMessage), Resources.Culture);

    public static string ErrorKmlMissingSpatialReference => Resources.ResourceManager.GetString(nameof(ErrorKmlMissingSpatialReference), Resources.Culture);

    public static string ErrorKmlNoLayersExported => Resources.ResourceManager.GetString(nameof(ErrorKmlNoLayersExported), Resources.Culture);

    public static string ErrorUnparsableMapExtent => Resources.ResourceManager.GetString(nameof(ErrorUnparsableMapExtent), Resources.Culture);

    public static string KmlFileFilter => Resources.ResourceManager.GetString(nameof(KmlFileFilter), Resources.Culture);

    public static string WarningKmlLayerNotExported => Resources.ResourceManager.GetString(nameof(WarningKmlLayerNotExported), Resources.Culture);

    public static string CODE_EditorException_InvalidTableName => Resources.ResourceManager.GetString(nameof(CODE_EditorException_InvalidTableName), Resources.Culture);

    public static string CODE_EditorException_ModifyLayerName => Resources.ResourceManager.GetString(nameof(CODE_EditorException_ModifyLayerName), Resources.Culture);

    public static string MSG_LayerCaseMismatch => Resources.ResourceManager.GetString(nameof(MSG_LayerCaseMismatch), Resources.Culture);

    public static string MSG_LayerCaseMismatchRep => Resources.ResourceManager.GetString(nameof(MSG_LayerCaseMismatchRep), Resources.Culture);

    public static string MSG_LayerNamesNoDots => Resources.ResourceManager.GetString(nameof(MSG_LayerNamesNoDots), Resources.Culture);

    public static string MSG_NAME_RefusedExtension => Resources.ResourceManager.GetString(nameof(MSG_NAME_RefusedExtension), Resources.Culture);

    public static string FindDuplicatesInputCannotBeRFcubeOrMosaicDatasetErrorMessage => Resources.ResourceManager.GetString(nameof(FindDuplicatesInputCannotBeRFcubeOrMosaicDatasetErrorMessage), Resources.Culture);

    public static string FindDuplicatesInputMustBeTableErrorMessage => Resources.ResourceManager.GetString(nameof(FindDuplicatesInputMustBeTableErrorMessage), Resources.Culture);

    public static string FindDuplicatesInvalidOutputErrorMessage => Resources.ResourceManager.GetString(nameof(FindDuplicatesInvalidOutputErrorMessage), Resources.Culture);

    public static string FindDuplicatesNegativeToleranceErrorMessage => Resources.ResourceManager.GetString(nameof(FindDuplicatesNegativeToleranceErrorMessage), Resources.Culture);

    public static string FindDuplicatesNoFieldsErrorMessage => Resources.ResourceManager.GetString(nameof(FindDuplicatesNoFieldsErrorMessage), Resources.Culture);

    public static string GpxImport_CreatingOutput => Resources.ResourceManager.GetString(nameof(GpxImport_CreatingOutput), Resources.Culture);

    public static string GpxImport_ReplacingOutput => Resources.ResourceManager.GetString(nameof(GpxImport_ReplacingOutput), Resources.Culture);

    public static string ErrorUnknownSpatialReference => Resources.ResourceManager.GetString(nameof(ErrorUnknownSpatialReference), Resources.Culture);

    public static string GridFromPointsToolCellSizeIsInvalid => Resources.ResourceManager.GetString(nameof(GridFromPointsToolCellSizeIsInvalid), Resources.Culture);

    public static string GridFromPointsToolContainsLessThan2Points => Resources.ResourceManager.GetString(nameof(GridFromPointsToolContainsLessThan2Points), Resources.Culture);

    public static string GridFromPointsToolInvalidOutput => Resources.ResourceManager.GetString(nameof(GridFromPointsToolInvalidOutput), Resources.Culture);

    public static string GridFromPointsToolOverOtherFieldGeometry => Resources.ResourceManager.GetString(nameof(GridFromPointsToolOverOtherFieldGeometry), Resources.Culture);

    public static string GridFromPointsToolOverOtherFieldRaster => Resources.ResourceManager.GetString(nameof(GridFromPointsToolOverOtherFieldRaster), Resources.Culture);

    public static string ParameterNameBaseContour => Resources.ResourceManager.GetString(nameof(ParameterNameBaseContour), Resources.Culture);

    public static string ParameterNameContourInterval => Resources.ResourceManager.GetString(nameof(ParameterNameContourInterval), Resources.Culture);

    public static string ParameterNameDropBoundingContours => Resources.ResourceManager.GetString(nameof(ParameterNameDropBoundingContours), Resources.Culture);

    public static string ParameterNameInputRaster => Resources.ResourceManager.GetString(nameof(ParameterNameInputRaster), Resources.Culture);

    public static string ParameterNameOutputFeatureClass => Resources.ResourceManager.GetString(nameof(ParameterNameOutputFeatureClass), Resources.Culture);

    public static string ParameterNameRasterBand => Resources.ResourceManager.GetString(nameof(ParameterNameRasterBand), Resources.Culture);

    public static string ParameterNameZFactor => Resources.ResourceManager.GetString(nameof(ParameterNameZFactor), Resources.Culture);

    public static string ParameterNameZField => Resources.ResourceManager.GetString(nameof(ParameterNameZField), Resources.Culture);

    public static string ValidateErrorBadBand => Resources.ResourceManager.GetString(nameof(ValidateErrorBadBand), Resources.Culture);

    public static string ValidateErrorBadOutputDataset => Resources.ResourceManager.GetString(nameof(ValidateErrorBadOutputDataset), Resources.Culture);

    public static string ValidateErrorContourIntervalValueIsInvalid => Resources.ResourceManager.GetString(nameof(ValidateErrorContourIntervalValueIsInvalid), Resources.Culture);

    public static string ValidateErrorDatasetIsTooLargeToProcess => Resources.ResourceManager.GetString(nameof(ValidateErrorDatasetIsTooLargeToProcess), Resources.Culture);

    public static string ValidateErrorZFactorValueIsInvalid => Resources.ResourceManager.GetString(nameof(ValidateErrorZFactorValueIsInvalid), Resources.Culture);

    public static string WarningSubtypesNotSupported => Resources.ResourceManager.GetString(nameof(WarningSubtypesNotSupported), Resources.Culture);

    public static string WarningUnknownSpatialReference => Resources.ResourceManager.GetString(nameof(WarningUnknownSpatialReference), Resources.Culture);

    public static string MsgBuildingContours => Resources.ResourceManager.GetString(nameof(MsgBuildingContours), Resources.Culture);

    public static string MsgCreatingOutput => Resources.ResourceManager.GetString(nameof(MsgCreatingOutput), Resources.Culture);

    public static string MsgDeletingExistingOutput => Resources.ResourceManager.GetString(nameof(MsgDeletingExistingOutput), Resources.Culture);

    public static string MsgNoContourLevels => Resources.ResourceManager.GetString(nameof(MsgNoContourLevels), Resources.Culture);

    public static string MsgWritingContourLevel => Resources.ResourceManager.GetString(nameof(MsgWritingContourLevel), Resources.Culture);

    public static string InputDatasetCannotBeSorted => Resources.ResourceManager.GetString(nameof(InputDatasetCannotBeSorted), Resources.Culture);

    public static string InputDatasetHasNoFields => Resources.ResourceManager.GetString(nameof(InputDatasetHasNoFields), Resources.Culture);

    public static string OutputDatasetIsInvalid => Resources.ResourceManager.GetString(nameof(OutputDatasetIsInvalid), Resources.Culture);

    public static string UnableToOpenInputDataset => Resources.ResourceManager.GetString(nameof(UnableToOpenInputDataset), Resources.Culture);

    public static string OutputAlreadyExists => Resources.ResourceManager.GetString(nameof(OutputAlreadyExists), Resources.Culture);

    public static string ErrorInvalidInputField => Resources.ResourceManager.GetString(nameof(ErrorInvalidInputField), Resources.Culture);

    public static string ErrorInputTableHasNoFields => Resources.ResourceManager.GetString(nameof(ErrorInputTableHasNoFields), Resources.Culture);

    public static string ErrorInputTableNoSupportedFields => Resources.ResourceManager.GetString(nameof(ErrorInputTableNoSupportedFields), Resources.Culture);

    public static string ErrorInvalidInputTable => Resources.ResourceManager.GetString(nameof(ErrorInvalidInputTable), Resources.Culture);

    public static string ErrorInvalidOutputTable => Resources.ResourceManager.GetString(nameof(ErrorInvalidOutputTable), Resources.Culture);

    public static string FieldPropertiesParameterName => Resources.ResourceManager.GetString(nameof(FieldPropertiesParameterName), Resources.Culture);

    public static string Fld_Name => Resources.ResourceManager.GetString(nameof(Fld_Name), Resources.Culture);

    public static string InputDataSourceParameterName => Resources.ResourceManager.GetString(nameof(InputDataSourceParameterName), Resources.Culture);

    public static string OutputDataSourceParameterName => Resources.ResourceManager.GetString(nameof(OutputDataSourceParameterName), Resources.Culture);

    public static string OutputFieldTypeParameterName => Resources.ResourceManager.GetString(nameof(OutputFieldTypeParameterName), Resources.Culture);

    public static string StatisticsParameterName => Resources.ResourceManager.GetString(nameof(StatisticsParameterName), Resources.Culture);

    public static string ValuesTruncated => Resources.ResourceManager.GetString(nameof(ValuesTruncated), Resources.Culture);

    public static string CopiedXFeatures => Resources.ResourceManager.GetString(nameof(CopiedXFeatures), Resources.Culture);

    public static string XT_TMPL_NO_RENDERING_SURFACE_2A => Resources.ResourceManager.GetString(nameof(XT_TMPL_NO_RENDERING_SURFACE_2A), Resources.Culture);

    public static string XT_UNSUPPORTED_SCREENSHOT_TYPE_2ARS => Resources.ResourceManager.GetString(nameof(XT_UNSUPPORTED_SCREENSHOT_TYPE_2ARS), Resources.Culture);

    public static string XT_TMPL_NO_ELEMENTS_TO_CAPTURE_2A => Resources.ResourceManager.GetString(nameof(XT_TMPL_NO_ELEMENTS_TO_CAPTURE_2A), Resources.Culture);
}
