// Members of the resource class that the table and file workers (exports, find multipart) read and no designer file of the part holds; the resources
// are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string PreparingExport => ResourceLookup.GetString(nameof(PreparingExport), resourceCulture);
        internal static string ReadingFields => ResourceLookup.GetString(nameof(ReadingFields), resourceCulture);
        internal static string ExportingRows => ResourceLookup.GetString(nameof(ExportingRows), resourceCulture);
        internal static string ExportingTablesMessage => ResourceLookup.GetString(nameof(ExportingTablesMessage), resourceCulture);
        internal static string TooManyFieldsFormat => ResourceLookup.GetString(nameof(TooManyFieldsFormat), resourceCulture);
        internal static string ProjectionFailed => ResourceLookup.GetString(nameof(ProjectionFailed), resourceCulture);
        internal static string StatusPreparing => ResourceLookup.GetString(nameof(StatusPreparing), resourceCulture);
        internal static string StatusSearching => ResourceLookup.GetString(nameof(StatusSearching), resourceCulture);
        internal static string StatusAddingField => ResourceLookup.GetString(nameof(StatusAddingField), resourceCulture);
        internal static string StatusProcessedFormat => ResourceLookup.GetString(nameof(StatusProcessedFormat), resourceCulture);
        internal static string GpxExportProgressFormat => ResourceLookup.GetString(nameof(GpxExportProgressFormat), resourceCulture);
        internal static string GpxInvalidGeometry => ResourceLookup.GetString(nameof(GpxInvalidGeometry), resourceCulture);
        internal static string ProcessingRows => ResourceLookup.GetString(nameof(ProcessingRows), resourceCulture);
        internal static string GpxImport_ReplacingOutput => ResourceLookup.GetString(nameof(GpxImport_ReplacingOutput), resourceCulture);
        internal static string GpxImport_CreatingOutput => ResourceLookup.GetString(nameof(GpxImport_CreatingOutput), resourceCulture);
    }
}
