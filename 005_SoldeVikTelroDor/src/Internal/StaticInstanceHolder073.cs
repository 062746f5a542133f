using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder073
{
    public static MemoryStream cqbg(byte[] bytes) => new MemoryStream(bytes);
}
