using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2352
    {
        public static HexKeyProbe shm(HexKeyProbe value, HexKeyProbe exponent, HexKeyProbe modulus) => new HexKeyProbe(BigInteger.ModPow(value.Value, exponent.Value, modulus.Value));
    }
}
