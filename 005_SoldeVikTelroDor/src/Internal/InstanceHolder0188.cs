namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0188
{
    public static double ffza(Envelope3 envelope) => envelope.XMax;
}
