namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder275
{
    public static void ebcw(ExtentSettings2 settings, double value) => settings.MaxValue = value;
}
