using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder082
{
    public static byte[] cqby(MemoryStream stream) => stream.ToArray();
}
