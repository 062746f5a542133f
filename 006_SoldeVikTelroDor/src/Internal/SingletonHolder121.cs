namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder121
    {
        public static SourceLoader ovv() => SourceLoader.Instance;
    }
}
