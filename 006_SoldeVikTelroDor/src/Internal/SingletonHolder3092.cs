using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3092
    {
        public static string sne(HexKeyProbe number, int radix) { BigInteger value = number.Value; string text = ""; do { text = HexKeyProbe.Digits[(int)(value % radix)] + text; value /= radix; } while (value > 0); return text; }
    }
}
