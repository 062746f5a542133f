namespace SoldeVik.TelroDor.Internal;

internal static class TickEncoder
{
    public static string emi(ref long ticks) => ticks.ToString();
}
