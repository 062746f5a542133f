namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4094
    {
        public static double xok(EnvelopeOptions options) => options.Maximum;
    }
}
