namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an attribute's name.
/// </summary>
internal static class SingletonHolder0452
{
    public static string ekwg(LayerInfo attribute) => attribute.Name;
}
