using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0667
{
    public static void fgcs(BinaryWriter writer, Polyline2 polygon) => writer.WritePolyline(polygon);
}
