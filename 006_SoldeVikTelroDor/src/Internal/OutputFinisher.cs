namespace SoldeVik.TelroDor.Internal
{
    internal static class OutputFinisher
    {
        public static byte[] yhs(NativeEngine engine, NativeEngine.FilterCallback filter) => engine.GetResult(filter);
    }
}
