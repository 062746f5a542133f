namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2322
    {
        public static byte[] shg(byte[] block, HexKeyProbe exponent, HexKeyProbe modulus) => ByteCipher.TransformBlock(block, exponent, modulus);
    }
}
