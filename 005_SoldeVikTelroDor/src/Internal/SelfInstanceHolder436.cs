namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of the parameter that a ParameterException tells of.
/// </summary>
internal static class SelfInstanceHolder436
{
    public static string GetParameter(ParameterException exception) => exception.Parameter;
}
