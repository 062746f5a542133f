namespace SoldeVik.TelroDor.Internal;

internal static class ParameterEnabledWriter
{
    public static void SetEnabled(IParameter parameter, bool enabled) => parameter.Enabled = enabled;
}
