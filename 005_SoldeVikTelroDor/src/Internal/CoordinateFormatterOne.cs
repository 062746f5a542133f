namespace SoldeVik.TelroDor.Internal;

internal static class CoordinateFormatterOne
{
    public static double cvty(IEnvelope envelope) => envelope.XMin;
}
