namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0168
{
    public static double ffyw(Envelope3 envelope) => envelope.XMin;
}
