/*
 * Translates geometry kinds from two ArcGIS enumerations, the Core.Geometry GeometryType and the
 * CIM esriGeometryType, into the program's own GeometryType. Both overloads map the same six kinds
 * one to one, and both are plain switch expressions with no shared state.
 */
using ArcGIS.Core.CIM;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryTypeExtensions
{
    public static GeometryType ToGeometryType(this ArcGIS.Core.Geometry.GeometryType a)
    {
        // Any other enum value falls through to Bizzare rather than throwing, so callers must
        // handle that result themselves.
        return a switch
        {
            ArcGIS.Core.Geometry.GeometryType.Point => GeometryType.Point,

            ArcGIS.Core.Geometry.GeometryType.Multipoint => GeometryType.Multipoint,

            ArcGIS.Core.Geometry.GeometryType.Polyline => GeometryType.Polyline,

            ArcGIS.Core.Geometry.GeometryType.Polygon => GeometryType.Polygon,

            ArcGIS.Core.Geometry.GeometryType.Envelope => GeometryType.Envelope,

            ArcGIS.Core.Geometry.GeometryType.Multipatch => GeometryType.MultiPatch,

            _ => GeometryType.Bizzare
        };
    }

    /// <summary>
    /// Same fallback as above; the CIM esriGeometryMultiPatch and the Core Multipatch both land on
    /// MultiPatch.
    /// </summary>
    public static GeometryType ToGeometryType(this esriGeometryType a)
    {
        return a switch
        {
            esriGeometryType.esriGeometryPoint => GeometryType.Point,

            esriGeometryType.esriGeometryMultipoint => GeometryType.Multipoint,

            esriGeometryType.esriGeometryPolyline => GeometryType.Polyline,

            esriGeometryType.esriGeometryPolygon => GeometryType.Polygon,

            esriGeometryType.esriGeometryEnvelope => GeometryType.Envelope,

            esriGeometryType.esriGeometryMultiPatch => GeometryType.MultiPatch,

            _ => GeometryType.Bizzare
        };
    }
}
