namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5064
    {
        public static bool xvw(QueryOptions options) => options.Densify;
    }
}
