using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class acmf
{
    public static GeometryDimensionType eexy(Geometry geometry) => geometry.GeometryType switch
    {
        GeometryType.Point or GeometryType.Multipoint => GeometryDimensionType.EsriGeometry0Dimension,
        GeometryType.Polyline => GeometryDimensionType.EsriGeometry1Dimension,
        _ => GeometryDimensionType.EsriGeometry2Dimension
    };
}
