namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A raster dataset or band wrapped for the tools; what a raster layer's raster info hands on (IHasGeometryType).
/// </summary>
internal interface IBasicRasterDatasetWrapper : IDatasetAccess, IFieldGroup
{
}
