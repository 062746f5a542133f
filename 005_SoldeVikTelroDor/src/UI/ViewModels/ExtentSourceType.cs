/*
 * Two enums name the same six extent sources. ExtentSourceType carries a localized name and
 * description for display. ExtentChangedByType has the same members in the same order with no
 * attributes, so equal names have equal underlying values, from Custom at 0 to SelectedGraphics at
 * 5.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public enum ExtentChangedByType
    {
        Custom,
        MapFull,
        MapCurrent,
        LayerOrDataset,
        Graphics,
        SelectedGraphics
    }

    public enum ExtentSourceType
    {
        /// <summary>
        /// The resource keys use the XtExtentSourceType prefix, not the enum's own name, and must
        /// match the resource file entries exactly.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "XtExtentSourceType_Custom_DisplayName")]
        [LocalizedDescription(typeof(Resources), "XtExtentSourceType_Custom_Description")]
        Custom,

        [LocalizedDisplayName(typeof(Resources), "XtExtentSourceType_MapFull_DisplayName")]
        [LocalizedDescription(typeof(Resources), "XtExtentSourceType_MapFull_Description")]
        MapFull,

        [LocalizedDisplayName(typeof(Resources), "XtExtentSourceType_MapCurrent_DisplayName")]
        [LocalizedDescription(typeof(Resources), "XtExtentSourceType_MapCurrent_Description")]
        MapCurrent,

        [LocalizedDisplayName(typeof(Resources), "XtExtentSourceType_LayerOrDataset_DisplayName")]
        [LocalizedDescription(typeof(Resources), "XtExtentSourceType_LayerOrDataset_Description")]
        LayerOrDataset,

        [LocalizedDisplayName(typeof(Resources), "XtExtentSourceType_Graphics_DisplayName")]
        [LocalizedDescription(typeof(Resources), "XtExtentSourceType_Graphics_Description")]
        Graphics,

        [LocalizedDisplayName(typeof(Resources), "XtExtentSourceType_SelectedGraphics_DisplayName")]
        [LocalizedDescription(typeof(Resources), "XtExtentSourceType_SelectedGraphics_Description")]
        SelectedGraphics
    }
}
