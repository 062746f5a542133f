// Members of the resource class that the file tools (export to file, export coordinates, table to Excel, edit in Excel, KML, GPX) read and no
// designer file of the part holds; the resources are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Tools.Properties
{
    internal sealed partial class Resources
    {
        internal static string CSVFileType => ResourceManager.GetString(nameof(CSVFileType), resourceCulture);
        internal static string InputTableError => ResourceManager.GetString(nameof(InputTableError), resourceCulture);
        internal static string NoFieldsError => ResourceManager.GetString(nameof(NoFieldsError), resourceCulture);
        internal static string InputDatasetNotFound => ResourceManager.GetString(nameof(InputDatasetNotFound), resourceCulture);
        internal static string InputHasNoFields => ResourceManager.GetString(nameof(InputHasNoFields), resourceCulture);
        internal static string UnsupportedOutputFileExtension => ResourceManager.GetString(nameof(UnsupportedOutputFileExtension), resourceCulture);
        internal static string AngularFormatRequiresGeographicCoordinates => ResourceManager.GetString(nameof(AngularFormatRequiresGeographicCoordinates), resourceCulture);
        internal static string UnknownOutputSpatialReference => ResourceManager.GetString(nameof(UnknownOutputSpatialReference), resourceCulture);
        internal static string EXCEL_FILE_FILTER => ResourceManager.GetString(nameof(EXCEL_FILE_FILTER), resourceCulture);
        internal static string ERROR_DATASOURCE_NOT_DETERMINABLE => ResourceManager.GetString(nameof(ERROR_DATASOURCE_NOT_DETERMINABLE), resourceCulture);
        internal static string ERROR_NO_FIELDS => ResourceManager.GetString(nameof(ERROR_NO_FIELDS), resourceCulture);
        internal static string EXCEL_TOO_MANY_FIELDS => ResourceManager.GetString(nameof(EXCEL_TOO_MANY_FIELDS), resourceCulture);
        internal static string ExcelFileFilter => ResourceManager.GetString(nameof(ExcelFileFilter), resourceCulture);
        internal static string TypeMismatch => ResourceManager.GetString(nameof(TypeMismatch), resourceCulture);
        internal static string NoFields => ResourceManager.GetString(nameof(NoFields), resourceCulture);
        internal static string FieldsLimitExceeded => ResourceManager.GetString(nameof(FieldsLimitExceeded), resourceCulture);
        internal static string LayerNotFound => ResourceManager.GetString(nameof(LayerNotFound), resourceCulture);
        internal static string KmlFileFilter => ResourceManager.GetString(nameof(KmlFileFilter), resourceCulture);
        internal static string ErrorKmlMissingSpatialReference => ResourceManager.GetString(nameof(ErrorKmlMissingSpatialReference), resourceCulture);
        internal static string ErrorUnparsableMapExtent => ResourceManager.GetString(nameof(ErrorUnparsableMapExtent), resourceCulture);
        internal static string ErrorKmlNoLayersExported => ResourceManager.GetString(nameof(ErrorKmlNoLayersExported), resourceCulture);
        internal static string WarningKmlLayerNotExported => ResourceManager.GetString(nameof(WarningKmlLayerNotExported), resourceCulture);
        internal static string GpxFileFilter => ResourceManager.GetString(nameof(GpxFileFilter), resourceCulture);
        internal static string Warning_File_Shapefile => ResourceManager.GetString(nameof(Warning_File_Shapefile), resourceCulture);
        internal static string Warning_Attributes_DefinitionQuery => ResourceManager.GetString(nameof(Warning_Attributes_DefinitionQuery), resourceCulture);
        internal static string Validation_InvalidGpxFile => ResourceManager.GetString(nameof(Validation_InvalidGpxFile), resourceCulture);
        internal static string Validation_GPXDoesNotContainGeometry => ResourceManager.GetString(nameof(Validation_GPXDoesNotContainGeometry), resourceCulture);
        internal static string Messages_InputKmlNoPlacemarks => ResourceManager.GetString(nameof(Messages_InputKmlNoPlacemarks), resourceCulture);
        internal static string Messages_InvalidInputKml => ResourceManager.GetString(nameof(Messages_InvalidInputKml), resourceCulture);
        internal static string LyrxFileFilter => ResourceManager.GetString(nameof(LyrxFileFilter), resourceCulture);
        internal static string NonEmptyEnvelopeRequired => ResourceManager.GetString(nameof(NonEmptyEnvelopeRequired), resourceCulture);
    }
}
