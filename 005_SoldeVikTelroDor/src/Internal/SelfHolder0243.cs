using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0243
{
    public static void SetFieldName(IdField idField, string fieldName) => idField.FieldName = fieldName;
}
