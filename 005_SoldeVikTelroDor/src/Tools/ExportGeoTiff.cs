/*
 * Configures the shared map-server image export for GeoTIFF output, passing every constructor
 * argument unchanged to ExportMapServerImage and supplying only the type, format and capability
 * overrides.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools
{
    internal class ExportGeoTiff : ExportMapServerImage
    {

        public ExportGeoTiff(Properties.eojm job, ArcGIS.Desktop.Mapping.MapFrame frame, ArcGIS.Desktop.Catalog.MapServerItem mapServerItem, System.IO.FileInfo file, ExportOptions options)
            : base(job, frame, mapServerItem, file, options)
        {
        }

        public override ExportType Type => ExportType.GeoTiff;

        protected override ArcGIS.Desktop.Mapping.MapExportFormat MapServerImageFormat => ArcGIS.Desktop.Mapping.MapExportFormat.GeoTIFF;

        /// <summary>
        /// Unlike the TIFF, JPEG, PDF and PNG exports, GeoTIFF reports no georeferencing support,
        /// while it keeps compression on and the Linux REST path off.
        /// </summary>
        protected override bool SupportsGeoreferencing => false;

        protected override bool SupportsCompress => true;

        protected override bool UseLinuxRest => false;
    }
}
