namespace SoldeVik.TelroDor.Internal;

internal static class ExtraDays
{
    public static int? Get(ResourceSession session) => session.Weight;
}
