using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0567
{
    public static void fgby(GeometryPayload payload, BinaryReader reader, int count) => payload.Read(reader, count);
}
