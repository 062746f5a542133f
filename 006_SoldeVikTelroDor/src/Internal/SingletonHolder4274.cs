namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4274
    {
        public static int xpu(BuildOptions options) => options.CountOne;
    }
}
