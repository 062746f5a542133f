namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The display name of a parameter.
/// </summary>
internal static class InstanceHolder4647
{
    public static string cstc(IParameter parameter) => parameter.DisplayName;
}
