namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2592
    {
        public static HexKeyProbe sji() => new HexKeyProbe();
    }
}
