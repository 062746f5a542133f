using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Saves a raster as a raster dataset of a folder.
/// </summary>
internal static class RasterDatasetCreator
{
    public static RasterDataset Create(Raster raster, string name, Datastore datastore, string format, RasterStorageDef storageDef) => raster.SaveAs(name, datastore, format, storageDef);

    public static RasterDataset efpi(Raster raster, string name, FileSystemDatastore datastore, string format, RasterStorageDef storageDef) => raster.SaveAs(name, datastore, format, storageDef);
}
