namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0793
    {
        public static void Release(TempDirectory directory) => directory.Dispose();
    }
}
