namespace SoldeVik.TelroDor.Internal
{
    internal static class BlockTransformer
    {
        public static byte[] yhu(NativeEngine engine, byte[] data, NativeEngine.FilterCallback filter) => engine.Query(data, filter);
    }
}
