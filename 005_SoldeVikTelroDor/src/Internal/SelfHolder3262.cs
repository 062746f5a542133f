namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds a layer's field by name.
/// </summary>
internal static class SelfHolder3262
{
    public static int GetFieldIndex(DataSource source, string fieldName) => GpxAttributeMapper.FindField(source, fieldName);
}
