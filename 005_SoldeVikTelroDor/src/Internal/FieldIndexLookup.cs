namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds a layer's field by name.
/// </summary>
internal static class FieldIndexLookup
{
    public static int GetIndex(DataSource source, string fieldName) => GpxAttributeMapper.FindField(source, fieldName);
}
