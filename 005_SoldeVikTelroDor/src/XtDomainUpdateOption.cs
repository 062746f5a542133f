namespace SoldeVik.TelroDor
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;

    /// <summary>Define the method used to update a domain.</summary>
    [Serializable]
    public enum XtDomainUpdateOption
    {
    /// <summary>Append the new coded values.</summary>
    [LocalizedDisplayName(typeof(EnumRes), "XtDomainUpdateOption_APPEND_DisplayName")]
    [LocalizedDescription(typeof(EnumRes), "XtDomainUpdateOption_APPEND_Description")]
    [SettingIdentifier("XTools_DomainManager_CodedValueList_Append")]
    APPEND,
    /// <summary>Replace the domain coded values.</summary>
    [LocalizedDisplayName(typeof(EnumRes), "XtDomainUpdateOption_REPLACE_DisplayName")]
    [LocalizedDescription(typeof(EnumRes), "XtDomainUpdateOption_REPLACE_Description")]
    [SettingIdentifier("XTools_DomainManager_CodedValueList_Replace")]
        REPLACE,
    }
}
