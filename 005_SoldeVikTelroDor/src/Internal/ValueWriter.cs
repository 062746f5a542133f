namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a field's length.
/// </summary>
internal static class ValueWriter
{
    public static void fhti(AttributeDescriptor field, int length) => field.Length = length;
}
