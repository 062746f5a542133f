namespace SoldeVik.TelroDor.Internal;

internal static class CoordinateFormatterTwo
{
    public static double cvtw(IEnvelope envelope) => envelope.YMin;
}
