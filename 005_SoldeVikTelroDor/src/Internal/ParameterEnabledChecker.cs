namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a parameter is switched off (then it is not validated).
/// </summary>
internal static class ParameterEnabledChecker
{
    public static bool cvhs(IParameter parameter) => !parameter.Enabled;
}
