namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder3032
{
    public static double czui(IEnvelope envelope) => envelope.XMax - envelope.XMin;
}
