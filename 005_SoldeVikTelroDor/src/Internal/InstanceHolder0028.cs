using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0028
{
    public static MapPoint2[] ffxu(BinaryReader reader, int count) => reader.ReadPoints(count);
}
