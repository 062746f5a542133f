// Members of the resource class that the domain manager's view models read and no designer file of the part holds; the resources are
// absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string Domain_MinValue_Error_Null => ResourceLookup.GetString(nameof(Domain_MinValue_Error_Null), resourceCulture);
        internal static string Domain_MinValue_Error_InvalidFormat => ResourceLookup.GetString(nameof(Domain_MinValue_Error_InvalidFormat), resourceCulture);
        internal static string Domain_MaxValue_Error_Null => ResourceLookup.GetString(nameof(Domain_MaxValue_Error_Null), resourceCulture);
        internal static string Domain_MaxValue_Error_InvalidFormat => ResourceLookup.GetString(nameof(Domain_MaxValue_Error_InvalidFormat), resourceCulture);
        internal static string Domain_Error_MinMaxOrder => ResourceLookup.GetString(nameof(Domain_Error_MinMaxOrder), resourceCulture);
        internal static string Domains_Count => ResourceLookup.GetString(nameof(Domains_Count), resourceCulture);
        internal static string Yes => ResourceLookup.GetString(nameof(Yes), resourceCulture);
        internal static string No => ResourceLookup.GetString(nameof(No), resourceCulture);
        internal static string Cancel => ResourceLookup.GetString(nameof(Cancel), resourceCulture);
        internal static string DomainManagerUnsavedChanges => ResourceLookup.GetString(nameof(DomainManagerUnsavedChanges), resourceCulture);
        internal static string DomainManagerReadOnlyMessage => ResourceLookup.GetString(nameof(DomainManagerReadOnlyMessage), resourceCulture);
        internal static string DomainManagerFilterWindowPopupQuestionCaption => ResourceLookup.GetString(nameof(DomainManagerFilterWindowPopupQuestionCaption), resourceCulture);
        internal static string DomainManagerFilterWindowPopupQuestionMessage => ResourceLookup.GetString(nameof(DomainManagerFilterWindowPopupQuestionMessage), resourceCulture);
        internal static string CodedValues_Count => ResourceLookup.GetString(nameof(CodedValues_Count), resourceCulture);
        internal static string Name_IsMandatory => ResourceLookup.GetString(nameof(Name_IsMandatory), resourceCulture);
        internal static string Name_Error_Invalid_Format => ResourceLookup.GetString(nameof(Name_Error_Invalid_Format), resourceCulture);
        internal static string Name_Duplicated_InDatabase => ResourceLookup.GetString(nameof(Name_Duplicated_InDatabase), resourceCulture);
        internal static string Name_Duplicated => ResourceLookup.GetString(nameof(Name_Duplicated), resourceCulture);
        internal static string DateTime_Format => ResourceLookup.GetString(nameof(DateTime_Format), resourceCulture);
        internal static string DateOnly_Format => ResourceLookup.GetString(nameof(DateOnly_Format), resourceCulture);
        internal static string TimeOnly_Format => ResourceLookup.GetString(nameof(TimeOnly_Format), resourceCulture);
        internal static string ValidationFilterOperatorType => ResourceLookup.GetString(nameof(ValidationFilterOperatorType), resourceCulture);
        internal static string ValidationFilterPropertyValue => ResourceLookup.GetString(nameof(ValidationFilterPropertyValue), resourceCulture);
        internal static string ValidationFilterPropertyValue_TypeChecked => ResourceLookup.GetString(nameof(ValidationFilterPropertyValue_TypeChecked), resourceCulture);
        internal static string ValidationFilterPropertyValue_DescChecked => ResourceLookup.GetString(nameof(ValidationFilterPropertyValue_DescChecked), resourceCulture);
        internal static string ValidationNameFilterPropertyValue => ResourceLookup.GetString(nameof(ValidationNameFilterPropertyValue), resourceCulture);
        internal static string ValidationTypeFilterPropertyValue => ResourceLookup.GetString(nameof(ValidationTypeFilterPropertyValue), resourceCulture);
        internal static string ValidationFieldTypeFilterPropertyValue => ResourceLookup.GetString(nameof(ValidationFieldTypeFilterPropertyValue), resourceCulture);
        internal static string ValidationValueFilterPropertyValue => ResourceLookup.GetString(nameof(ValidationValueFilterPropertyValue), resourceCulture);
        internal static string ValidationValueDescFilterPropertyValue => ResourceLookup.GetString(nameof(ValidationValueDescFilterPropertyValue), resourceCulture);
        internal static string ValidationValueDescFilterPropertyValue_TypeChecked => ResourceLookup.GetString(nameof(ValidationValueDescFilterPropertyValue_TypeChecked), resourceCulture);
        internal static string ValidationDescFilterPropertyValue_Domain => ResourceLookup.GetString(nameof(ValidationDescFilterPropertyValue_Domain), resourceCulture);
    }
}
