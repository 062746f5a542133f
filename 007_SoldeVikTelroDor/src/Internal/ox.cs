using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class ox
{
    public static MemoryStream edo(byte[] data) => new MemoryStream(data);
}
