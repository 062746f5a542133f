using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the spatial reference of a dataset (feature class, feature dataset, raster or band), or null.
/// </summary>
internal static class InstanceHolder05513
{
    public static SpatialReference dtam(Dataset dataset) => dataset switch
    {
        FeatureClass featureClass => featureClass.GetDefinition().GetSpatialReference(),
        FeatureDataset featureDataset => featureDataset.GetDefinition().GetSpatialReference(),
        RasterDataset rasterDataset => rasterDataset.GetSpatialReference(),
        RasterBand rasterBand => rasterBand.GetSpatialReference(),
        _ => null,
    };
}
