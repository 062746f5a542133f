namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4314
    {
        public static int xqc(BuildOptions options) => options.CountThree;
    }
}
