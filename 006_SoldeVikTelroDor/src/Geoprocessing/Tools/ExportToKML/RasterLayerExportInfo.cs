/*
 * Plain holder of properties describing one raster layer to export: names, definition, image
 * format, extent text and pixel size.
 */
namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    public class RasterLayerExportInfo
    {
        public string Name { get; set; }

        public string DatasetName { get; set; }

        public string Definition { get; set; }

        public string ImageFormat { get; set; }

        public string Extent { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }
    }
}
