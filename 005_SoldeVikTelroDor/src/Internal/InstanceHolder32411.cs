namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder32411
{
    public static bool dtve(Distance distance) => distance != null && distance.HasValue;
}
