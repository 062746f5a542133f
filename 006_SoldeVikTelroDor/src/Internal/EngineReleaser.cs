namespace SoldeVik.TelroDor.Internal
{
    internal static class EngineReleaser
    {
        public static void yie(NativeEngine engine) => engine.Dispose();
    }
}
