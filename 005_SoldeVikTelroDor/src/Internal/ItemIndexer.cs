namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A parameter of a collection by its name; null when the collection holds none of that name.
/// </summary>
internal static class ItemIndexer
{
    public static IParameter evxl(NamedItemCollection collection, string name) => collection.TryGetValue(name, out var parameter) ? parameter : null;
}
