namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Looks a parameter up in a collection by its name.
/// </summary>
internal static class InstanceHolder1359
{
    public static IParameter GetItem(IParameterCollection collection, string name) => collection[name];
}
