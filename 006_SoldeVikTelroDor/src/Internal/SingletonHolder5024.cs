namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5024
    {
        public static ActivationMode xvo(QueryOptions options) => options.Mode;
    }
}
