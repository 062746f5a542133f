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
}
