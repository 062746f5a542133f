namespace SoldeVik.TelroDor.Internal
{
    internal static class bqy
    {
        public static XslTransformer qcw() => new XslTransformer();
    }
}
