using System;
using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3062
    {
        public static HexKeyProbe smy(byte[] bytes, int length) => new HexKeyProbe(new BigInteger(new ReadOnlySpan<byte>(bytes, 0, length), isUnsigned: true, isBigEndian: true));
    }
}
