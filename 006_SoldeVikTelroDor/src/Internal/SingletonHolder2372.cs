using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2372
    {
        public static HexKeyProbe shq(byte[] bytes) => new HexKeyProbe(new BigInteger(bytes, isUnsigned: true, isBigEndian: true));
    }
}
