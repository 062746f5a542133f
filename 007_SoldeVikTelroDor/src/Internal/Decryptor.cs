using System.Security.Cryptography;

namespace SoldeVik.TelroDor.Internal;

internal static class Decryptor
{
    public static byte[] Invoke(bd session, byte[] key, byte[] input, string id) => session.Decrypt(key, input, id);

    public static byte[] era(HashAlgorithm algorithm, byte[] data) => algorithm.ComputeHash(data);
}
