using System.Security.Cryptography;

namespace SoldeVik.TelroDor.Internal;

internal static class KeyProvider
{
    public static HashAlgorithm eqy() => MD5.Create();
}
