using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1189
{
    public static string GetFieldName(IdField idField) => idField.FieldName;

    public static string Convert(IdField idField) => idField.FieldName;
}
