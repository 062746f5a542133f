namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5154
    {
        public static bool xwo(GeometryBlockSource source) => source.TryWriteBlock();
    }
}
