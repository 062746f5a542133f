using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// The filter category of a field type (as the fields control groups them: numbers, text, dates, the others).
    /// </summary>
    internal static class FieldFilterTypeExtensions
    {
        public static FieldFilterType ToFieldFilterType(this FieldType fieldType) => FieldFilterTypeUtilities.GetFilterType(fieldType);
    }
}
