namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder114
{
    public static bool cqek(ref int? value) => value.HasValue;
}
