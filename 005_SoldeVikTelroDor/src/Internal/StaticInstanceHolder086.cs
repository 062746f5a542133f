using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder086
{
    public static int cqcg(BinaryReader reader) => reader.ReadInt32();
}
