/*
 * Says whether a coded-value list is extended or overwritten. Each member has a display name, a
 * description and a setting identifier.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum DomainUpdateOption
    {
        /// <summary>
        /// Unlike DomainType, the description here uses its own "_Description" key.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainUpdateOption_Append_DisplayName")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "DomainUpdateOption_Append_Description")]
        [SettingIdentifierAttribute("XTools_DomainManager_CodedValueList_Append")]
        Append = 0,
        /// <summary>
        /// Replace is 1, so default(DomainUpdateOption) is Append.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainUpdateOption_Replace_DisplayName")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "DomainUpdateOption_Replace_Description")]
        [SettingIdentifierAttribute("XTools_DomainManager_CodedValueList_Replace")]
        Replace = 1
    }
}
