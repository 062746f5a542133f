/*
 * Takes the same job, frame, file and options as the map-server exports, without a map server
 * item.
 */
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.Tools
{
    internal class ExportImage
    {
        public ExportImage(Properties.eojm job, ArcGIS.Desktop.Mapping.MapFrame frame,  System.IO.FileInfo file, ExportOptions options)
        {
        }

    }
}
