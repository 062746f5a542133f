using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0078
{
    public static MapPoint2 ffye(BinaryReader reader) => reader.ReadCoordinate();
}
