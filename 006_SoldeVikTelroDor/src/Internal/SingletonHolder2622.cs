namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2622
    {
        public static HexKeyProbe sjo(HexKeyProbe left, HexKeyProbe right) => new HexKeyProbe(left.Value * right.Value);
    }
}
