using System;
using System.Numerics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2912
    {
        public static void slu(HexKeyProbe number, int bits, Random random) { byte[] bytes = new byte[(bits + 7) / 8]; random.NextBytes(bytes); bytes[0] &= (byte)(0xFF >> (bytes.Length * 8 - bits)); number.Value = new BigInteger(bytes, isUnsigned: true, isBigEndian: true); }
    }
}
