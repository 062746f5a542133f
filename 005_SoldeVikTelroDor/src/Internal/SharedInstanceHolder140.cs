namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder140
{
    public static void SetValue(NumericParameter parameter, double? value) => parameter.Value = value;
}
