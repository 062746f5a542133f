namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5114
    {
        public static void xwg(GeometryBlockSource source, Stage kind) => source.SetKind(kind);
    }
}
