namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4074
    {
        public static double xog(EnvelopeOptions options) => options.Minimum;
    }
}
