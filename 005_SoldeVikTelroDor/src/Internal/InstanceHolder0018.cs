using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0018
{
    public static int[] ffxs(BinaryReader reader) => reader.ReadIntArray();
}
