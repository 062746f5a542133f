namespace SoldeVik.TelroDor.Internal
{
    internal static class fyu
    {
        public static Envelope2 ysu(VertexRecord record) => record.Shape;
    }
}
