namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The tooltip of a parameter.
/// </summary>
internal static class DefaultTooltipProvider
{
    public static string cumq(IParameter parameter) => parameter.Tooltip;
}
