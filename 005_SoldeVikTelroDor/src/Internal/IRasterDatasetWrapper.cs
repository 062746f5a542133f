namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A raster dataset wrapped for the tools (DatasetExtensions.ToRasterDatasetWrapper).
/// </summary>
internal interface IRasterDatasetWrapper : IBasicRasterDatasetWrapper
{
}
