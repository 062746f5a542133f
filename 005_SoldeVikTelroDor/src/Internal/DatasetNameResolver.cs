using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DatasetNameResolver
    {
        public static string GetBandName(RasterBand band) => band.GetName();

        public static string drgc(BasicRasterDataset dataset) => dataset.GetName();
        public static string drgc(Table table) => table.GetName();
    }
}
