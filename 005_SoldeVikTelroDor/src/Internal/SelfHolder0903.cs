namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0903
{
    public static double? dwcs(LinearUnitParameter parameter) => parameter.Value;
}
