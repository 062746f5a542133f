/*
 * Lists the ways features can be ordered by position, from top or bottom and from left or right,
 * plus NONE. Each member has a description, a display name and a setting identifier from EnumRes.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum SpatialSortOrder
    {
        /// <summary>
        /// NONE uses the same setting identifier string as XyConvertMode.NONE, so the two share one
        /// identifier.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(EnumRes), "SpatialSortOrder_NONE")]
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "SpatialSortOrder_NONE")]
        [SettingIdentifierAttribute("XTools_NoAction")]
        NONE = 0,
        /// <summary>
        /// Each member's description and display name use the same key, so they show the same text.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(EnumRes), "SpatialSortOrder_UPPER2LOWER_LEFT2RIGHT")]
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "SpatialSortOrder_UPPER2LOWER_LEFT2RIGHT")]
        [SettingIdentifierAttribute("XTools_Sort_UL")]
        UPPER2LOWER_LEFT2RIGHT = 1,
        [LocalizedDescriptionAttribute(typeof(EnumRes), "SpatialSortOrder_UPPER2LOWER_RIGHT2LEFT")]
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "SpatialSortOrder_UPPER2LOWER_RIGHT2LEFT")]
        [SettingIdentifierAttribute("XTools_Sort_UR")]
        UPPER2LOWER_RIGHT2LEFT = 2,
        [LocalizedDescriptionAttribute(typeof(EnumRes), "SpatialSortOrder_LOWER2UPPER_LEFT2RIGHT")]
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "SpatialSortOrder_LOWER2UPPER_LEFT2RIGHT")]
        [SettingIdentifierAttribute("XTools_Sort_LL")]
        LOWER2UPPER_LEFT2RIGHT = 3,
        /// <summary>
        /// The values 1 to 4 follow the declaration order.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(EnumRes), "SpatialSortOrder_LOWER2UPPER_RIGHT2LEFT")]
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "SpatialSortOrder_LOWER2UPPER_RIGHT2LEFT")]
        [SettingIdentifierAttribute("XTools_Sort_LR")]
        LOWER2UPPER_RIGHT2LEFT = 4
    }
}
