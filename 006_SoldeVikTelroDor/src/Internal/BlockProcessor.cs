namespace SoldeVik.TelroDor.Internal
{
    internal static class BlockProcessor
    {
        public static int yhq(NativeEngine engine, byte[] data, NativeEngine.FilterCallback filter) => engine.Preprocess(data, filter);
    }
}
