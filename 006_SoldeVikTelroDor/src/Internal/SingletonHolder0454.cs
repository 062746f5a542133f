namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0454
    {
        public static PolylineMeasure Invoke() => new PolylineMeasure();
    }
}
