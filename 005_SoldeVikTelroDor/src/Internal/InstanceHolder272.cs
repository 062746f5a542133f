namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder272
{
    public static double ebcq(EnvelopeOptions options) => options.XOffset;
}
