namespace SoldeVik.TelroDor.Internal
{
    internal static class FinalBlockTransformer
    {
        public static byte[] yhw(NativeEngine engine, byte[] data, NativeEngine.FilterCallback filter) => engine.Query(data, filter);
    }
}
