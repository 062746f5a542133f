namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5134
    {
        public static void xwk(GeometryBlockSource source, Envelope2 extent) => source.SetHeader(extent);
    }
}
