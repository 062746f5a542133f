using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder27711
{
    public static Envelope Invoke(Geometry geometry) => geometry.Extent;
    public static Envelope GetExtent(Geometry geometry) => geometry.Extent;
    public static Envelope dtro(Geometry geometry) => geometry.Extent;
}
