/*
 * Converts ArcGIS geometries to and from JSON through GeometryEngine. ToJson maps null to null and
 * exports the GeometryCloner.Clone result, and FromJson returns null unless the import is a T.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryJsonExtensions
{
    internal static string ToJson<T>(this T geom) where T : global::ArcGIS.Core.Geometry.Geometry
    {
        if (geom == null)
        {
            return null;
        }

        geom = GeometryCloner.Clone(geom, true);
        return GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, geom);
    }

    internal static T FromJson<T>(string json) where T : global::ArcGIS.Core.Geometry.Geometry
    {
        return GeometryEngine.Instance.ImportFromJson(JsonImportFlags.JsonImportDefaults, json) as T;
    }
}
