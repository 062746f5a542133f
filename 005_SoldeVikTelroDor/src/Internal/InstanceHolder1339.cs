namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The key of a parameter in a parameter collection: its name.
/// </summary>
internal static class InstanceHolder1339
{
    public static string cthq(IParameter parameter) => parameter.Name;

    public static string GetName(IParameter parameter) => parameter.Name;
}
