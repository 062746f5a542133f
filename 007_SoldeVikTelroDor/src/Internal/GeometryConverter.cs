using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryConverter
{
    public static Geometry Convert(Geometry geometry) => geometry.Extent;
}
