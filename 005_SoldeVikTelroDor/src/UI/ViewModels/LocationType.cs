/*
 * Lists the places a location can point to, from the active map down to a drive, each with a
 * localized name and description key for display.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public enum LocationType
    {
        /// <summary>
        /// Member order fixes the underlying values, from ActiveMap at 0 to Drive at 3, and any
        /// code that stores or compares them as numbers depends on that order.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "LocationType_ActiveMap_DisplayName")]
        [LocalizedDescription(typeof(Resources), "LocationType_ActiveMap_Description")]
        ActiveMap,

        [LocalizedDisplayName(typeof(Resources), "LocationType_Database_DisplayName")]
        [LocalizedDescription(typeof(Resources), "LocationType_Database_Description")]
        Database,

        [LocalizedDisplayName(typeof(Resources), "LocationType_Folder_DisplayName")]
        [LocalizedDescription(typeof(Resources), "LocationType_Folder_Description")]
        Folder,

        [LocalizedDisplayName(typeof(Resources), "LocationType_Drive_DisplayName")]
        [LocalizedDescription(typeof(Resources), "LocationType_Drive_Description")]
        Drive
    }
}
