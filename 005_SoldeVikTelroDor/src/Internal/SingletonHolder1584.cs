using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1584
{
    public static double feww(BinaryReader reader) => reader.ReadDouble();
}
