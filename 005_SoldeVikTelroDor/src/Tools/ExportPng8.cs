/*
 * Configures the shared map-server image export for 8-bit PNG, forwarding all constructor
 * arguments to ExportMapServerImage and overriding type, format and flags: georeferencing
 * supported, no compression, Linux REST path off, identical flags to PNG32 and PDF.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools
{
    internal class ExportPng8 : ExportMapServerImage
    {

        public ExportPng8(Properties.eojm job, ArcGIS.Desktop.Mapping.MapFrame frame, ArcGIS.Desktop.Catalog.MapServerItem mapServerItem, System.IO.FileInfo file, ExportOptions options)
            : base(job, frame, mapServerItem, file, options)
        {
        }

        public override ExportType Type => ExportType.Png8;

        protected override ArcGIS.Desktop.Mapping.MapExportFormat MapServerImageFormat => ArcGIS.Desktop.Mapping.MapExportFormat.PNG8;

        protected override bool SupportsGeoreferencing => true;

        protected override bool SupportsCompress => false;

        protected override bool UseLinuxRest => false;

    }
}
