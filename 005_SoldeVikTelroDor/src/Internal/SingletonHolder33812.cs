namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder33812
{
    public static void dyig(LinearUnitParameter parameter, double? value) => parameter.Value = value;

    public static void SetValue(LinearUnitParameter parameter, double? value) => parameter.Value = value;
}
