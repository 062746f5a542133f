namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2952
    {
        public static bool smc(HexKeyProbe left, HexKeyProbe right) => left.Value == right.Value;
    }
}
