namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5004
    {
        public static double xvk(QueryOptions options) => options.Tolerance;
    }
}
