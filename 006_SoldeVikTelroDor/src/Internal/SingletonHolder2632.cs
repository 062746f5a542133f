namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2632
    {
        public static HexKeyProbe sjq(HexKeyProbe left, HexKeyProbe right) => new HexKeyProbe(left.Value + right.Value);
    }
}
