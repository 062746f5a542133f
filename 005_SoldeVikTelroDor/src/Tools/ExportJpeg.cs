/*
 * Configures the shared map-server image export for JPEG, passing every constructor argument
 * unchanged to ExportMapServerImage; the overrides report georeferencing support and no
 * compression, and it is the only one of these exports that turns on UseLinuxRest.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools
{
    internal class ExportJpeg : ExportMapServerImage
    {

        public ExportJpeg(Properties.eojm job, ArcGIS.Desktop.Mapping.MapFrame frame, ArcGIS.Desktop.Catalog.MapServerItem mapServerItem, System.IO.FileInfo file, ExportOptions options)
            : base(job, frame, mapServerItem, file, options)
        {
        }

        public override ExportType Type => ExportType.Jpeg;

        protected override ArcGIS.Desktop.Mapping.MapExportFormat MapServerImageFormat => ArcGIS.Desktop.Mapping.MapExportFormat.JPEG;

        protected override bool SupportsGeoreferencing => true;

        protected override bool SupportsCompress => false;

        protected override bool UseLinuxRest => true;

        /// <summary>
        /// Supplies the "jpg" format token and, through contentType, the matching image/jpeg MIME
        /// type for the Linux REST path.
        /// </summary>
        protected override string GetLinuxMapServerImageFormat(out string contentType)
        {
            contentType = "image/jpeg";
            return "jpg";
        }
    }
}
