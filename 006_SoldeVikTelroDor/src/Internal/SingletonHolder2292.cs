namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2292
    {
        public static HexKeyProbe sha(byte[] bytes, bool reverse) => ByteCipher.ToNumber(bytes, reverse);
    }
}
