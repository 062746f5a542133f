using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0065
{
    public static void Invoke(GeometryAccumulator2 accumulator, Envelope extent) => accumulator.SetExtent(extent);
}
