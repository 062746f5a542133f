using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class pk
{
    public static int eeo(BinaryReader reader) => reader.ReadInt32();
}
