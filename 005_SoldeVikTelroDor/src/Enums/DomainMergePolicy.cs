/*
 * Lists how domain values are combined when features merge, with display names from EnumRes. The
 * values are the implicit 0, 1 and 2, in declaration order.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum DomainMergePolicy
    {
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainMergePolicy_SumValues_DisplayName")]
        SumValues,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainMergePolicy_AreaWeighted_DisplayName")]
        AreaWeighted,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "DomainMergePolicy_DefaultValue_DisplayName")]
        DefaultValue
    }
}
