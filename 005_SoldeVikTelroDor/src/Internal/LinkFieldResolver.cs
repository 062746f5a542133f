namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the layer's fields that GPX links are written from.
/// </summary>
internal static class LinkFieldResolver
{
    public static int[] Resolve(DataSource source) => GpxAttributeMapper.CollectFieldIndexes(source);
}
