namespace SoldeVik.TelroDor.Internal;

internal static class CoordinateFormatterThree
{
    public static double cvua(IEnvelope envelope) => envelope.XMax;
}
