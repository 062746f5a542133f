using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0397
{
    public static Polyline2 fgaq(BinaryReader reader) => reader.ReadPolygonWithHoles();
}
