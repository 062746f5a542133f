namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3132
    {
        public static bool snm(HexKeyProbe left, HexKeyProbe right) => left.Value <= right.Value;
    }
}
