namespace SoldeVik.TelroDor.Internal
{
    internal static class CallbackRegistrar
    {
        public static void yho(NativeEngine engine, NativeEngine.AllocateCallback callback) => engine.SetAccessor(callback);
    }
}
