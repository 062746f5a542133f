namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder273
{
    public static void ebcs(ExtentSettings2 settings, double value) => settings.MinValue = value;
}
