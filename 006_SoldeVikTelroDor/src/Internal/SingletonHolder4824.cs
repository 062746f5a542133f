namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4824
    {
        public static PolygonWriter2.WriterContext xua() => new PolygonWriter2.WriterContext();
    }
}
