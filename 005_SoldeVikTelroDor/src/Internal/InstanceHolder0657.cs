using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0657
{
    public static void fgcq(BinaryWriter writer, Polygon2 polyline) => writer.WriteMultiPolygon(polyline);
}
