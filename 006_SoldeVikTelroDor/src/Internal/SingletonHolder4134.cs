namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4134
    {
        public static bool xos(GeometryConverter converter) => converter.TryWrite();
    }
}
