using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0367
{
    public static void fgak(BinaryWriter writer, MapPoint2 point) => writer.WritePart(point);
}
