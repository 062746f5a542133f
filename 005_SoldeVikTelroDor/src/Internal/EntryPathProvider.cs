namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The path of a layer in its map, which names a map source.
/// </summary>
internal static class EntryPathProvider
{
    public static string cvag(ILayer layer) => layer.MapPath;
}
