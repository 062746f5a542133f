namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0198
{
    public static double ffzc(Envelope3 envelope) => envelope.YMax;
}
