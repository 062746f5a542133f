// Members of the resource class that the commands read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string DtaSourceProgressorText => ResourceLookup.GetString(nameof(DtaSourceProgressorText), resourceCulture);
        internal static string DtaSourceProgressorCaption => ResourceLookup.GetString(nameof(DtaSourceProgressorCaption), resourceCulture);
        internal static string ToolResultSuccess => ResourceLookup.GetString(nameof(ToolResultSuccess), resourceCulture);
        internal static string ToolResultCancelled => ResourceLookup.GetString(nameof(ToolResultCancelled), resourceCulture);
        internal static string ToolResultFailed => ResourceLookup.GetString(nameof(ToolResultFailed), resourceCulture);
        internal static string ToolResultCancelledWithWarnings => ResourceLookup.GetString(nameof(ToolResultCancelledWithWarnings), resourceCulture);
        internal static string ToolResultFailedWithErrors => ResourceLookup.GetString(nameof(ToolResultFailedWithErrors), resourceCulture);
        internal static string SCompletedAt => ResourceLookup.GetString(nameof(SCompletedAt), resourceCulture);
        internal static string SCategoryNotification => ResourceLookup.GetString(nameof(SCategoryNotification), resourceCulture);
        internal static string CapSelectAll => ResourceLookup.GetString(nameof(CapSelectAll), resourceCulture);
        internal static string CapDefaultGalleryItem => ResourceLookup.GetString(nameof(CapDefaultGalleryItem), resourceCulture);
        internal static string CapShowPopups => ResourceLookup.GetString(nameof(CapShowPopups), resourceCulture);
        internal static string CapShowMapTips => ResourceLookup.GetString(nameof(CapShowMapTips), resourceCulture);
        internal static string CapLayerName => ResourceLookup.GetString(nameof(CapLayerName), resourceCulture);
        internal static string CapFieldOrder => ResourceLookup.GetString(nameof(CapFieldOrder), resourceCulture);
        internal static string CapFieldVisibility => ResourceLookup.GetString(nameof(CapFieldVisibility), resourceCulture);
        internal static string CapEditable => ResourceLookup.GetString(nameof(CapEditable), resourceCulture);
        internal static string CapTransparency => ResourceLookup.GetString(nameof(CapTransparency), resourceCulture);
        internal static string CapVisibility => ResourceLookup.GetString(nameof(CapVisibility), resourceCulture);
        internal static string ExportFieldsTemplateAliasesCaption => ResourceLookup.GetString(nameof(ExportFieldsTemplateAliasesCaption), resourceCulture);
        internal static string QueryProperties => ResourceLookup.GetString(nameof(QueryProperties), resourceCulture);
        internal static string Scale => ResourceLookup.GetString(nameof(Scale), resourceCulture);
        internal static string EX_WriteDictionary => ResourceLookup.GetString(nameof(EX_WriteDictionary), resourceCulture);
        internal static string SymbolScale => ResourceLookup.GetString(nameof(SymbolScale), resourceCulture);
        internal static string Resampling => ResourceLookup.GetString(nameof(Resampling), resourceCulture);
        internal static string CapBrightness => ResourceLookup.GetString(nameof(CapBrightness), resourceCulture);
        internal static string CapContrast => ResourceLookup.GetString(nameof(CapContrast), resourceCulture);
        internal static string ExportFieldsTemplateNumberFormatsCaption => ResourceLookup.GetString(nameof(ExportFieldsTemplateNumberFormatsCaption), resourceCulture);
        internal static string CapElevation => ResourceLookup.GetString(nameof(CapElevation), resourceCulture);
        internal static string CapPopupInfo => ResourceLookup.GetString(nameof(CapPopupInfo), resourceCulture);
        internal static string CapLabeling => ResourceLookup.GetString(nameof(CapLabeling), resourceCulture);
        internal static string CapTime => ResourceLookup.GetString(nameof(CapTime), resourceCulture);
        internal static string XCopyPasteFeaturesWindowTitle => ResourceLookup.GetString(nameof(XCopyPasteFeaturesWindowTitle), resourceCulture);
        internal static string XCopyPasteFeaturesWindowLabel => ResourceLookup.GetString(nameof(XCopyPasteFeaturesWindowLabel), resourceCulture);
        internal static string XCopyLayerPropertyWindowTitle => ResourceLookup.GetString(nameof(XCopyLayerPropertyWindowTitle), resourceCulture);
        internal static string XCopyLayerPropertyWindowLabel => ResourceLookup.GetString(nameof(XCopyLayerPropertyWindowLabel), resourceCulture);
        internal static string PastePropertiesUnresolvedMessage => ResourceLookup.GetString(nameof(PastePropertiesUnresolvedMessage), resourceCulture);
        internal static string PastePropertiesAttemptedMessage => ResourceLookup.GetString(nameof(PastePropertiesAttemptedMessage), resourceCulture);
        internal static string CapRefreshRate => ResourceLookup.GetString(nameof(CapRefreshRate), resourceCulture);
    }
}
