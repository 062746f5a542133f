namespace SoldeVik.TelroDor.Internal;

internal static class CoordinateFormatterFour
{
    public static double cvtu(IEnvelope envelope) => envelope.YMax;
}
