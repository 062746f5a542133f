using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2982
    {
        public static HexKeyProbe smi(HexKeyProbe number) { BigInteger n = number.Value, root = n, next = (n + 1) / 2; while (next < root) { root = next; next = (root + n / root) / 2; } return new HexKeyProbe(root); }
    }
}
