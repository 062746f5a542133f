namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an extension's attributes.
/// </summary>
internal static class SingletonHolder0542
{
    public static ValueConverter[] ekwy(ExtensionItemBase item) => item.Attributes;
}
