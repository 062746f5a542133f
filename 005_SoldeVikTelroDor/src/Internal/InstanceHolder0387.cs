using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0387
{
    public static Polyline2 fgao(BinaryReader reader) => reader.ReadSegmentedGeometry();
}
