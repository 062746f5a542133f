namespace SoldeVik.TelroDor.Internal;

internal static class StartDays
{
    public static int? Get(ResourceSession session) => session.Capacity;
}
