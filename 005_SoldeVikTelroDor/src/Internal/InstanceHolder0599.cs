namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a field definition.
/// </summary>
internal static class InstanceHolder0599
{
    public static string ctby(IFieldDefinition field) => field.Name;
}
