using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// An empty shape of a feature class's geometry type (Edit in Excel gives the rows it adds from a worksheet one).
    /// </summary>
    internal static class GeometryExportExtensions
    {
        public static Geometry CreateEmptyGeometry(GeometryType geometryType, SpatialReference spatialReference) => geometryType switch
        {
            GeometryType.Point => MapPointBuilderEx.CreateMapPoint(spatialReference),
            GeometryType.Polyline => PolylineBuilderEx.CreatePolyline(spatialReference),
            GeometryType.Polygon => PolygonBuilderEx.CreatePolygon(spatialReference),
            GeometryType.Envelope => EnvelopeBuilderEx.CreateEnvelope(spatialReference),
            _ => null,
        };
    }
}
