/*
 * Distinguishes a range domain from a coded-value domain. Each member has a display name, a
 * description and a setting identifier.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum DomainType
    {
        /// <summary>
        /// The display name and the description use the same resource key, so both resolve to the
        /// same text.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainType_Range_DisplayName")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "DomainType_Range_DisplayName")]
        [SettingIdentifierAttribute("XTools_DomainManager_DomainType_Range")]
        Range = 0,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainType_CodedValue_DisplayName")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "DomainType_CodedValue_DisplayName")]
        [SettingIdentifierAttribute("XTools_DomainManager_DomainType_CodedValue")]
        CodedValue = 1
    }
}
