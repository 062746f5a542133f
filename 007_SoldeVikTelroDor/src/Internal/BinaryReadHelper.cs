using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class BinaryReadHelper
{
    public static string Read(BinaryReader reader) => reader.ReadString();

    public static string ecg(BinaryReader reader) => reader.ReadString();
}
