using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder383
    {
        public static RasterExporter ppz(string name, ItemSource source, AltitudeSettings altitude, string imageFormat, MapGrid grid, Geometry boundaries) => new RasterExporter(name, source, altitude, imageFormat, grid, boundaries);
    }
}
