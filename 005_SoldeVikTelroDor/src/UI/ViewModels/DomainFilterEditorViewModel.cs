/*
 * Defines the choices for a domain filter: which property of a domain is tested, and which string
 * comparison is applied to it. Each member carries a resource key through LocalizedDisplayName, so
 * the UI can show a translated label.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Properties;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Marked Serializable. Underlying values follow declaration order, from Name at 0 to
    /// ValueDescription at 5, so inserting or reordering members shifts any value already stored as
    /// a number.
    /// </summary>
    [Serializable]
    public enum DomainFilterPropertyType
    {
        [LocalizedDisplayName(typeof(Resources), "DomainFilterPropertyType_Name_DisplayName")]
        Name,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterPropertyType_Description_DisplayName")]
        Description,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterPropertyType_Type_DisplayName")]
        Type,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterPropertyType_FieldType_DisplayName")]
        FieldType,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterPropertyType_Value_DisplayName")]
        Value,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterPropertyType_ValueDescription_DisplayName")]
        ValueDescription
    }

    /// <summary>
    /// Four operators, each directly followed by its negation: Equal/NotEqual,
    /// StartsWith/DoesNotStartWith, EndsWith/DoesNotEndWith and Contains/DoesNotContain.
    /// </summary>
    [Serializable]
    public enum DomainFilterOperatorType
    {
        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_Equal_DisplayName")]
        Equal,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_NotEqual_DisplayName")]
        NotEqual,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_StartsWith_DisplayName")]
        StartsWith,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_DoesNotStartWith_DisplayName")]
        DoesNotStartWith,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_EndsWith_DisplayName")]
        EndsWith,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_DoesNotEndWith_DisplayName")]
        DoesNotEndWith,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_Contains_DisplayName")]
        Contains,

        [LocalizedDisplayName(typeof(Resources), "DomainFilterOperatorType_DoesNotContain_DisplayName")]
        DoesNotContain
    }
}
