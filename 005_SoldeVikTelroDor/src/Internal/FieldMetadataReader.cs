using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// What the field definitions tell beyond their properties: whether an object id field holds 64-bit ids, the format a date field's values are written in.
/// </summary>
internal static class FieldMetadataReader
{
    public static bool dria(IFieldDefinition oidField) => oidField != null && oidField.Length > 4;

    // The kind of the date values a field holds: a timestamp with offset is UTC, other date fields hold unspecified times.
    public static System.DateTimeKind GetKind(IFieldDefinition field) =>
        field?.FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.TimestampOffset ? System.DateTimeKind.Utc : System.DateTimeKind.Unspecified;

    public static string GetDateFormat(IFieldDefinition field) => field.FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.DateOnly ? "d" : "G";

    /// <summary>The codes a field's coded value domain allows, or null when the field has no such domain.</summary>
    public static object[] GetAllowedValues(IFieldDefinition field) => (field.DomainDefinition as CodedValueDomain3)?.CodedValues?.Keys.ToArray();
}
