namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder3052
{
    public static double czum(IEnvelope envelope) => envelope.YMax - envelope.YMin;
}
