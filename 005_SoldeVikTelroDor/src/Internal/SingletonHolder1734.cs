namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1734
{
    public static double feya(ExtentSettings settings) => settings.Tolerance;
}
