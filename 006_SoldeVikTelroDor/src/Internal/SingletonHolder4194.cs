namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4194
    {
        public static long xpe(BuildOptions options) => options.Id;
    }
}
