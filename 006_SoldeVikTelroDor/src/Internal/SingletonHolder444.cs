namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder444
    {
        public static IconStyle pus() => new IconStyle();
    }
}
