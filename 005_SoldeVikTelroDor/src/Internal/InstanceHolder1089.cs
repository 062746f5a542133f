using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1089
{
    public static string GetFieldName(IdField idField) => idField.FieldName;
}
