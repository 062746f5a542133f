namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder149
{
    public static double? GetValue(NumericParameter parameter) => parameter.Value;
}
