using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder33811
{
    public static ReadOnlyPartCollection dtwg(Multipart polygon) => polygon.Parts;

    public static ReadOnlyPartCollection GetParts(Multipart shape) => shape.Parts;
}
