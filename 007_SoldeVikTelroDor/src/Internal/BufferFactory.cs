using System.Numerics;

namespace SoldeVik.TelroDor.Internal;

internal static class BufferFactory
{
    public static byte[] Invoke(BigInteger value) => value.ToByteArray(isUnsigned: false, isBigEndian: true);
}
