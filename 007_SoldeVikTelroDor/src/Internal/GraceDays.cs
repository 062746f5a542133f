namespace SoldeVik.TelroDor.Internal;

internal static class GraceDays
{
    public static int? Get(ResourceSession session) => session.Limit;
}
