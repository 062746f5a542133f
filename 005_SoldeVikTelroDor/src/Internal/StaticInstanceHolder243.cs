using System.Security.Cryptography;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder243
{
    public static HashAlgorithm cqoi() => MD5.Create();
}
