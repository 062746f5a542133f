namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0178
{
    public static double ffyy(Envelope3 envelope) => envelope.YMin;
}
