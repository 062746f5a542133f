namespace SoldeVik.TelroDor.Internal
{
    internal static class fyi
    {
        public static byte[] yrw(Point point) => CipherContext2.EncodePoint(point);
    }
}
