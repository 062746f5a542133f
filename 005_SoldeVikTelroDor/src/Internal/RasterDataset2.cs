namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks the wrapper of a raster layer; it adds no members.
/// </summary>
internal interface RasterDataset2 : IFeatureLayer
{
}
