/*
 * Lists how domain values are divided when a feature splits, with display names from EnumRes.
 * GeometryRatio, 0, is the default.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum DomainSplitPolicy
    {
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainSplitPolicy_GeometryRatio_DisplayName")]
        GeometryRatio = 0,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainSplitPolicy_Duplicate_DisplayName")]
        Duplicate = 1,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainSplitPolicy_DefaultValue_DisplayName")]
        DefaultValue = 2
    }
}
