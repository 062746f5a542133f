namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder270
{
    public static ExtentSettings2 ebcm() => new ExtentSettings2();
}
