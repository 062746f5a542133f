namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a layer's field by index.
/// </summary>
internal static class FieldReader
{
    public static IFieldDefinition GetField(DataSource source, int index) => source.GetField(index);
}
