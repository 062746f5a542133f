namespace SoldeVik.TelroDor.Internal
{
    internal static class fyv
    {
        public static int ysw(VertexRecord record) => record.Index;
    }
}
