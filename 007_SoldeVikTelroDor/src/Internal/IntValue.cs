namespace SoldeVik.TelroDor.Internal;

internal static class IntValue
{
    public static int Get(ref int? value) => value.Value;
}
