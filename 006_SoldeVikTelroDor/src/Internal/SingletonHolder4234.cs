namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4234
    {
        public static bool xpm(BuildOptions options) => options.FlagTwo;
    }
}
