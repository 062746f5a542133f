/*
 * Translates both platform geometry type enumerations, the geometry GeometryType and the CIM
 * esriGeometryType, onto the add-in's own GeometryType, so either source yields the same
 * categories. Six shapes map one to one, and every other value falls to Bizzare.
 */
namespace SoldeVik.TelroDor.Objects.Geometry
{

    #region GeometryType Proxy

    internal static class GeometryTypeProxy
    {
        /// <summary>
        /// Example: Multipatch returns MultiPatch, the same shape with different casing.
        /// </summary>
        public static GeometryType ObtainProxy(this ArcGIS.Core.Geometry.GeometryType agpGeometryType)
        {
            switch (agpGeometryType)
            {
                case ArcGIS.Core.Geometry.GeometryType.Point: return GeometryType.Point;
                case ArcGIS.Core.Geometry.GeometryType.Multipoint: return GeometryType.Multipoint;
                case ArcGIS.Core.Geometry.GeometryType.Polyline: return GeometryType.Polyline;
                case ArcGIS.Core.Geometry.GeometryType.Polygon: return GeometryType.Polygon;
                case ArcGIS.Core.Geometry.GeometryType.Envelope: return GeometryType.Envelope;
                case ArcGIS.Core.Geometry.GeometryType.Multipatch: return GeometryType.MultiPatch;
                // Unlisted values return Bizzare instead of throwing, so a caller never gets an
                // exception from this mapping.
                default: return GeometryType.Bizzare;
            }
        }

        /// <summary>
        /// Holds the same six pairs as the overload above; adding a shape means updating both
        /// switches to keep them in step.
        /// </summary>
        public static GeometryType ObtainProxy(this ArcGIS.Core.CIM.esriGeometryType agpGeometryType)
        {
            switch (agpGeometryType)
            {
                case ArcGIS.Core.CIM.esriGeometryType.esriGeometryPoint: return GeometryType.Point;
                case ArcGIS.Core.CIM.esriGeometryType.esriGeometryMultipoint: return GeometryType.Multipoint;
                case ArcGIS.Core.CIM.esriGeometryType.esriGeometryPolyline: return GeometryType.Polyline;
                case ArcGIS.Core.CIM.esriGeometryType.esriGeometryPolygon: return GeometryType.Polygon;
                case ArcGIS.Core.CIM.esriGeometryType.esriGeometryEnvelope: return GeometryType.Envelope;
                case ArcGIS.Core.CIM.esriGeometryType.esriGeometryMultiPatch: return GeometryType.MultiPatch;
                default: return GeometryType.Bizzare;
            }
        }
    }
    #endregion GeometryType Proxy
}
