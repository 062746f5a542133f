namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4084
    {
        public static void xoi(Transform transform, double scale) => transform.Scale = scale;
    }
}
