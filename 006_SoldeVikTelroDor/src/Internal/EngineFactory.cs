namespace SoldeVik.TelroDor.Internal
{
    internal static class EngineFactory
    {
        public static NativeEngine yhm(Channel channel, ExportFormat format) => new NativeEngine(channel, format);
    }
}
