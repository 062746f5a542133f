namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2023
    {
        public static NetworkLink viy() => new NetworkLink();
    }
}
