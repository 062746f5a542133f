namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2073
    {
        public static string vji(Link link) => link.Href;
    }
}
