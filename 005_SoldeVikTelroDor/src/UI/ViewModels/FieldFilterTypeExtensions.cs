using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// The filter category of a field type (as the fields control groups them: numbers, text, dates, the others).
    /// </summary>
    internal static class FieldFilterTypeExtensions
    {
        public static FieldFilterType ToFieldFilterType(this FieldType fieldType) => fieldType switch
        {
            FieldType.SmallInteger or FieldType.Integer or FieldType.Single or FieldType.Double => FieldFilterType.Numeric,
            FieldType.String => FieldFilterType.Text,
            FieldType.Date => FieldFilterType.Date,
            _ => FieldFilterType.Other
        };
    }
}
