namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4214
    {
        public static bool xpi(BuildOptions options) => options.FlagOne;
    }
}
