using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class BinaryWriteHelper
{
    public static void Write(BinaryWriter writer, string text) => writer.Write(text);

    public static void eby(BinaryWriter writer, string text) => writer.Write(text);
}
