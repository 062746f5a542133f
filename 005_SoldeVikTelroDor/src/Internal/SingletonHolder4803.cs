using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4803
{
    public static void Invoke(GeometryQuery query, Envelope extent) => query.Extent = extent;
}
