namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder135
{
    public static void SetDefaultValue(NumericParameter parameter, double value) => parameter.Value = value;
}
