namespace SoldeVik.TelroDor.Internal
{
    internal static class brh
    {
        public static string qdo(XslTransformer transformer, Schema schema) => transformer.Transform(schema);
    }
}
