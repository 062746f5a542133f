namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder274
{
    public static double ebcu(EnvelopeOptions options) => options.YOffset;
}
