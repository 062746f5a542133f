/*
 * Lists three IDW algorithm variants. Each member has a display name, a description and a setting
 * identifier, all from EnumRes.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum IDWAlgorithmType
    {
        /// <summary>
        /// The display name and the description share one key, so they show the same text.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "IDWAlgorithmType_SIMPLE")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "IDWAlgorithmType_SIMPLE")]
        [SettingIdentifierAttribute("XTools_IDWAlgorithmType_SIMPLE")]
        IDW_SIMPLE = 0,
        /// <summary>
        /// The setting identifier suffixes INTER and APPROX don't repeat the member names, so
        /// search for the identifier string itself.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "IDWAlgorithmType_LINEAR_INTERPOLATE")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "IDWAlgorithmType_LINEAR_INTERPOLATE")]
        [SettingIdentifierAttribute("XTools_IDWAlgorithmType_INTER")]
        IDW_LINEAR_INTERPOLATE = 1,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "IDWAlgorithmType_LINEAR_APPROXIMATE")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "IDWAlgorithmType_LINEAR_APPROXIMATE")]
        [SettingIdentifierAttribute("XTools_IDWAlgorithmType_APPROX")]
        IDW_LINEAR_APPROXIMATE = 2
    }
}
