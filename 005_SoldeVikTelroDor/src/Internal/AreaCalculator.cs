namespace SoldeVik.TelroDor.Internal;

internal static class AreaCalculator
{
    public static double drmi(Distance distance) => distance.Value;
    public static double GetValue(Distance distance) => distance.Value;
}
