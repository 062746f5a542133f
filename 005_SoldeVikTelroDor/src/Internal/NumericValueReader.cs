namespace SoldeVik.TelroDor.Internal;

internal static class NumericValueReader
{
    public static double? GetValue(NumericParameter parameter) => parameter.Value;
}
