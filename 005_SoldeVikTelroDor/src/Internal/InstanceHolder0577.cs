namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0577
{
    public static void fgca()
    {
    }
}
