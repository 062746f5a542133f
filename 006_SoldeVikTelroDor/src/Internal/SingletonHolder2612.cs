namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2612
    {
        public static HexKeyProbe sjm(long value) => new HexKeyProbe(value);
    }
}
