namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4914
    {
        public static PolygonWriter2.PolygonEnumerator xus(int state) => new PolygonWriter2.PolygonEnumerator(state);
    }
}
