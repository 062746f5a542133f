/*
 * Configures the shared map-server image export for TIFF, forwarding all constructor arguments to
 * ExportMapServerImage; it supports both georeferencing and compression, unlike GeoTIFF which only
 * compresses, and keeps the Linux REST path off.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools
{
    internal class ExportTiff : ExportMapServerImage
    {

        public ExportTiff(Properties.eojm job, ArcGIS.Desktop.Mapping.MapFrame frame, ArcGIS.Desktop.Catalog.MapServerItem mapServerItem, System.IO.FileInfo file, ExportOptions options)
            : base(job, frame, mapServerItem, file, options)
        {
        }

        public override ExportType Type => ExportType.Tiff;

        protected override ArcGIS.Desktop.Mapping.MapExportFormat MapServerImageFormat => ArcGIS.Desktop.Mapping.MapExportFormat.TIFF;

        protected override bool SupportsGeoreferencing => true;

        protected override bool SupportsCompress => true;

        protected override bool UseLinuxRest => false;
    }
}
