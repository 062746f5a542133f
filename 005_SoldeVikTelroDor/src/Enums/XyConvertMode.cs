/*
 * Lists how XY values are converted: not at all, DMS, or DDM. Each member has a display name, a
 * description and a setting identifier.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum XyConvertMode
    {
        /// <summary>
        /// NONE is 0, and its setting identifier is the same string that SpatialSortOrder.NONE
        /// uses.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(Resource), "XyConvertMode_NONE")]
        [LocalizedDescriptionAttribute(typeof(Resource), "XyConvertMode_NONE_Description")]
        [SettingIdentifierAttribute("XTools_NoAction")]
        NONE = 0,
        /// <summary>
        /// The DMS and DDM identifiers follow the same pattern, differing only in the last segment.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(Resource), "XyConvertMode_DMS")]
        [LocalizedDescriptionAttribute(typeof(Resource), "XyConvertMode_DMS_Description")]
        [SettingIdentifierAttribute("XTools_AddXYZ_UnitsFormat_DMS")]
        DMS = 1,
        [LocalizedDisplayNameAttribute(typeof(Resource), "XyConvertMode_DDM")]
        [LocalizedDescriptionAttribute(typeof(Resource), "XyConvertMode_DDM_Description")]
        [SettingIdentifierAttribute("XTools_AddXYZ_UnitsFormat_DDM")]
        DDM = 2
    }
}
