using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4074
{
    public static Stream ffqa(BinaryWriter writer) => writer.BaseStream;
}
