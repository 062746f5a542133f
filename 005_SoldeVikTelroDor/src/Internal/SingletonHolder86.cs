using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder86
{
    public static void feri(BinaryWriter writer, double value) => writer.Write(value);
}
