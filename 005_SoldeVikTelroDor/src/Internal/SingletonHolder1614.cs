using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1614
{
    public static long fexc(BinaryReader reader) => reader.ReadInt64();
}
