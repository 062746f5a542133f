namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5044
    {
        public static bool xvs(QueryOptions options) => options.Simplify;
    }
}
