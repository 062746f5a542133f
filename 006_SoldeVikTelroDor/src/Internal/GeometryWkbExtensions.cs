/*
 * Converts ArcGIS geometries to and from WKB through GeometryEngine. ToWkb maps null to null and
 * exports the GeometryCloner.Clone result, and FromWkb applies the given spatial reference and
 * returns null unless the import is a T.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryWkbExtensions
{
    internal static byte[] ToWkb<T>(this T geom) where T : global::ArcGIS.Core.Geometry.Geometry
    {
        if (geom == null)
        {
            return null;
        }

        geom = GeometryCloner.Clone(geom, true);
        return GeometryEngine.Instance.ExportToWKB(WkbExportFlags.WkbExportDefaults, geom);
    }

    internal static T FromWkb<T>(byte[] wkb, SpatialReference spatialReference) where T : global::ArcGIS.Core.Geometry.Geometry
    {
        return GeometryEngine.Instance.ImportFromWKB(WkbImportFlags.WkbImportDefaults, wkb, spatialReference) as T;
    }
}
