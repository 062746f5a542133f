namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The description of a parameter.
/// </summary>
internal static class TooltipTextProvider
{
    public static string cuss(IParameter parameter) => parameter.Description;
}
