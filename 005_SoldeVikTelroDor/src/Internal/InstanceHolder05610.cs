namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A parameter's value as text (a path).
/// </summary>
internal static class InstanceHolder05610
{
    public static string ctbs(IParameter parameter) => parameter.ValueAsText;
}
