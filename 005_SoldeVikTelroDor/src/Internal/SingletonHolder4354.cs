using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4354
{
    public static void ffse(IBinarySerializable item, BinaryReader reader, int count) => item.ReadContent(reader, count);
}
