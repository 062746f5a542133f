namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Looks a parameter up in a collection by its name.
/// </summary>
internal static class InstanceHolder1359
{
    public static IParameter GetItem(IParameterCollection collection, string name) => collection[name];

    public static IParameter GetParameter(IParameterCollection collection, string name) => collection[name];

    public static IParameter Find(IParameterCollection collection, string name) => collection[name];

    public static IParameter cthu(IParameterCollection collection, string name) => collection[name];
}
