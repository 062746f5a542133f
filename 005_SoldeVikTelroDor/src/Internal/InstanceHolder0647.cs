using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0647
{
    public static void fgco(BinaryWriter writer, Multipoint2 multipoint) => writer.WritePolygon(multipoint);
}
