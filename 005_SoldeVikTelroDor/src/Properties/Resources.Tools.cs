// Members of the resource class that the tools and their workers read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string AlignPolygonsDissolveStatus => ResourceLookup.GetString(nameof(AlignPolygonsDissolveStatus), resourceCulture);
        internal static string CreatingDatasetStatus => ResourceLookup.GetString(nameof(CreatingDatasetStatus), resourceCulture);
        internal static string DeletingDatasetStatus => ResourceLookup.GetString(nameof(DeletingDatasetStatus), resourceCulture);
        internal static string MsgDeletingExisting => ResourceLookup.GetString(nameof(MsgDeletingExisting), resourceCulture);
        internal static string OutputPathDerivedFromSelectionNotYetSupported => ResourceLookup.GetString(nameof(OutputPathDerivedFromSelectionNotYetSupported), resourceCulture);
        internal static string SplitAdjacentPolylinesProgress => ResourceLookup.GetString(nameof(SplitAdjacentPolylinesProgress), resourceCulture);
        internal static string CopyingDataset => ResourceLookup.GetString(nameof(CopyingDataset), resourceCulture);
        internal static string CreatingDataset => ResourceLookup.GetString(nameof(CreatingDataset), resourceCulture);
        internal static string RunFileFailed => ResourceLookup.GetString(nameof(RunFileFailed), resourceCulture);
        internal static string ValidationMessageBigInteger => ResourceLookup.GetString(nameof(ValidationMessageBigInteger), resourceCulture);
        internal static string ValidationMessageDate => ResourceLookup.GetString(nameof(ValidationMessageDate), resourceCulture);
        internal static string ValidationMessageDouble => ResourceLookup.GetString(nameof(ValidationMessageDouble), resourceCulture);
        internal static string ValidationMessageInteger => ResourceLookup.GetString(nameof(ValidationMessageInteger), resourceCulture);
        internal static string ValidationMessageOID => ResourceLookup.GetString(nameof(ValidationMessageOID), resourceCulture);
        internal static string ValidationMessageSingle => ResourceLookup.GetString(nameof(ValidationMessageSingle), resourceCulture);
        internal static string ValidationMessageSmallInteger => ResourceLookup.GetString(nameof(ValidationMessageSmallInteger), resourceCulture);
        internal static string ValidationMessageString => ResourceLookup.GetString(nameof(ValidationMessageString), resourceCulture);
        internal static string ExcelIsInEditMode => ResourceLookup.GetString(nameof(ExcelIsInEditMode), resourceCulture);
        internal static string SavingEdits => ResourceLookup.GetString(nameof(SavingEdits), resourceCulture);
        internal static string DomainCodedListExportNotValidLayer => ResourceLookup.GetString(nameof(DomainCodedListExportNotValidLayer), resourceCulture);
        internal static string ExportReadingExcelRows => ResourceLookup.GetString(nameof(ExportReadingExcelRows), resourceCulture);
        internal static string ProcessingFeatures => ResourceLookup.GetString(nameof(ProcessingFeatures), resourceCulture);
        internal static string AlterDomainFailed => ResourceLookup.GetString(nameof(AlterDomainFailed), resourceCulture);
        internal static string CreateDomainFailed => ResourceLookup.GetString(nameof(CreateDomainFailed), resourceCulture);
        internal static string DeleteDomainFailed => ResourceLookup.GetString(nameof(DeleteDomainFailed), resourceCulture);
        internal static string SetCodedValuesFailed => ResourceLookup.GetString(nameof(SetCodedValuesFailed), resourceCulture);
        internal static string SetRangeFailed => ResourceLookup.GetString(nameof(SetRangeFailed), resourceCulture);
        internal static string RandomSamplingPoints_Running => ResourceLookup.GetString(nameof(RandomSamplingPoints_Running), resourceCulture);
        internal static string KmlImportProgress => ResourceLookup.GetString(nameof(KmlImportProgress), resourceCulture);
        internal static string KmlImportReading => ResourceLookup.GetString(nameof(KmlImportReading), resourceCulture);
        internal static string MsgCreatingOutput => ResourceLookup.GetString(nameof(MsgCreatingOutput), resourceCulture);
        internal static string MsgDeletingOutput => ResourceLookup.GetString(nameof(MsgDeletingOutput), resourceCulture);
        internal static string MsgOutputExistsNoOverwrite => ResourceLookup.GetString(nameof(MsgOutputExistsNoOverwrite), resourceCulture);
        internal static string IncompatibleOutputMessage => ResourceLookup.GetString(nameof(IncompatibleOutputMessage), resourceCulture);
        internal static string ErrorTargetNotEditable => ResourceLookup.GetString(nameof(ErrorTargetNotEditable), resourceCulture);
        internal static string LabelAssignName => ResourceLookup.GetString(nameof(LabelAssignName), resourceCulture);
        internal static string East => ResourceLookup.GetString(nameof(East), resourceCulture);
        internal static string North => ResourceLookup.GetString(nameof(North), resourceCulture);
        internal static string South => ResourceLookup.GetString(nameof(South), resourceCulture);
        internal static string West => ResourceLookup.GetString(nameof(West), resourceCulture);
        internal static string ScaleAreaToolDescription => ResourceLookup.GetString(nameof(ScaleAreaToolDescription), resourceCulture);
        internal static string ScaleLineToolDescription => ResourceLookup.GetString(nameof(ScaleLineToolDescription), resourceCulture);
        internal static string ScalePolygonToolDescription => ResourceLookup.GetString(nameof(ScalePolygonToolDescription), resourceCulture);
        internal static string ScaleVertexToolDescription => ResourceLookup.GetString(nameof(ScaleVertexToolDescription), resourceCulture);
        internal static string ExParameterNotSet => ResourceLookup.GetString(nameof(ExParameterNotSet), resourceCulture);
        internal static string ExTypeNotSupported => ResourceLookup.GetString(nameof(ExTypeNotSupported), resourceCulture);
        internal static string True => ResourceLookup.GetString(nameof(True), resourceCulture);
        internal static string False => ResourceLookup.GetString(nameof(False), resourceCulture);
        internal static string NotSupported => ResourceLookup.GetString(nameof(NotSupported), resourceCulture);
        internal static string CreatingRectangles => ResourceLookup.GetString(nameof(CreatingRectangles), resourceCulture);
        internal static string CreatingHexagons => ResourceLookup.GetString(nameof(CreatingHexagons), resourceCulture);
        internal static string CreatingLines => ResourceLookup.GetString(nameof(CreatingLines), resourceCulture);
        internal static string ErrEmptyExtent2Polygo => ResourceLookup.GetString(nameof(ErrEmptyExtent2Polygo), resourceCulture);
        internal static string ErrNoTarget => ResourceLookup.GetString(nameof(ErrNoTarget), resourceCulture);
        internal static string ErrTargetMustNotBeEmpty => ResourceLookup.GetString(nameof(ErrTargetMustNotBeEmpty), resourceCulture);
        internal static string ErrValueFieldNotFound => ResourceLookup.GetString(nameof(ErrValueFieldNotFound), resourceCulture);
        internal static string MsgBuildingRaster => ResourceLookup.GetString(nameof(MsgBuildingRaster), resourceCulture);
        internal static string MsgCalculatingExtent => ResourceLookup.GetString(nameof(MsgCalculatingExtent), resourceCulture);
        internal static string MsgSelectTargetFeatures => ResourceLookup.GetString(nameof(MsgSelectTargetFeatures), resourceCulture);
        internal static string MsgSelectTargetFeatures2 => ResourceLookup.GetString(nameof(MsgSelectTargetFeatures2), resourceCulture);
    }
}
