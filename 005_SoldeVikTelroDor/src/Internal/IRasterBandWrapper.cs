namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A raster band wrapped for the tools (DatasetExtensions.ToRasterBandWrapper).
/// </summary>
internal interface IRasterBandWrapper : IBasicRasterDatasetWrapper
{
}
