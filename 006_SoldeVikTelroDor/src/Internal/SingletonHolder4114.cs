namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4114
    {
        public static void xoo(GeometryConverter converter, Transform transform) => converter.SetTransform(transform);
    }
}
