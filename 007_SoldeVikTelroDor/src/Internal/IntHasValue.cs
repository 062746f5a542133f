namespace SoldeVik.TelroDor.Internal;

internal static class IntHasValue
{
    public static bool Check(ref int? value) => value.HasValue;
}
