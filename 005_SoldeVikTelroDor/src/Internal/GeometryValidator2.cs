namespace SoldeVik.TelroDor.Internal;

internal static class GeometryValidator2
{
    public static bool cvtc(IEnvelope envelope) => envelope.IsEmpty;
}
