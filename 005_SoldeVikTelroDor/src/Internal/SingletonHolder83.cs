using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder83
{
    public static void ferc(BinaryWriter writer, long value) => writer.Write(value);
}
