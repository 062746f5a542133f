using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type of a field definition.
/// </summary>
internal static class InstanceHolder0629
{
    public static FieldType ctce(IFieldDefinition field) => field.FieldType;
}
