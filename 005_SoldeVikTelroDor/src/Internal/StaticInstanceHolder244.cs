using System.Security.Cryptography;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder244
{
    public static byte[] cqok(HashAlgorithm algorithm, byte[] data) => algorithm.ComputeHash(data);
}
