using System.Numerics;

namespace SoldeVik.TelroDor.Internal;

internal static class Combiner
{
    public static BigInteger Invoke(BigInteger value, BigInteger exponent, BigInteger modulus) => BigInteger.ModPow(value, exponent, modulus);
}
