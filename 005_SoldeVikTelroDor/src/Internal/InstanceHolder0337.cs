using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0337
{
    public static void fgae(BinaryWriter writer, long[] values) => writer.WriteInt64Array(values);
}
