namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a parameter's value in its text form.
/// </summary>
internal static class DescriptionProvider
{
    public static string GetValueText(IParameter parameter) => parameter.ValueAsText;

    public static string evcv(IParameter parameter) => parameter.ValueAsText;

    public static string GetDescription(IParameter parameter) => parameter.Description;
}
