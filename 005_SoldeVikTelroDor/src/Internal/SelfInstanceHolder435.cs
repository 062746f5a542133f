namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the name of the parameter that a ParameterException tells of.
/// </summary>
internal static class SelfInstanceHolder435
{
    public static void SetParameter(ParameterException exception, string parameter) => exception.Parameter = parameter;
}
