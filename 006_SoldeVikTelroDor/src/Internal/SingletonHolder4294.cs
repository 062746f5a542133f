namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4294
    {
        public static int xpy(BuildOptions options) => options.CountTwo;
    }
}
