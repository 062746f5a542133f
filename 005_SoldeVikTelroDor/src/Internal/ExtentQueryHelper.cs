namespace SoldeVik.TelroDor.Internal;

internal static class ExtentQueryHelper
{
    public static double? dhjt(LinearUnitParameter parameter) => parameter.Value;

    public static double? GetValue(LinearUnitParameter parameter) => parameter.Value;
}
