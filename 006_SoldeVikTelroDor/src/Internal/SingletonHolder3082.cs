using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3082
    {
        public static HexKeyProbe snc(string text, int radix) { BigInteger value = 0; foreach (char digit in text) value = value * radix + HexKeyProbe.Digits.IndexOf(char.ToUpperInvariant(digit)); return new HexKeyProbe(value); }
    }
}
