namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fields of a source.
/// </summary>
internal static class InstanceHolder04910
{
    public static IFieldDefinition[] ctbe(IFieldSource source) => source.Fields;
}
