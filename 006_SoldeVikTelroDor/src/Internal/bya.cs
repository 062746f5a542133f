namespace SoldeVik.TelroDor.Internal
{
    internal static class bya
    {
        public static Coordinate qra() => new Coordinate();
    }
}
