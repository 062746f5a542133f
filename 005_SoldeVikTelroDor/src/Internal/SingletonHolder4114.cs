using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4114
{
    public static float ffqi(BinaryReader reader) => reader.ReadSingle();
}
