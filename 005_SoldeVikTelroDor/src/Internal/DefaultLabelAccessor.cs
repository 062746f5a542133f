namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The label of a parameter.
/// </summary>
internal static class DefaultLabelAccessor
{
    public static string cumo(IParameter parameter) => parameter.Label;
}
