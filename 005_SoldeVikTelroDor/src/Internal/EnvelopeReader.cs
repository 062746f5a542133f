namespace SoldeVik.TelroDor.Internal;

internal static class EnvelopeReader
{
    public static IEnvelope cvss(EnvelopeParameter parameter) => parameter.Extent;
}
