namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2063
    {
        public static Link vjg(NetworkLink link) => link.LinkTarget;
    }
}
