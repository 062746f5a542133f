namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The label a page shows for a parameter.
/// </summary>
internal static class CustomLabelProvider
{
    public static string GetLabel(IParameter parameter) => parameter.Label;
}
