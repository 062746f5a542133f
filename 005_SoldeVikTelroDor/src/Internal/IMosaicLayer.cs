namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks the wrapper of a mosaic layer (its image and footprint layers); it adds no members.
/// </summary>
internal interface IMosaicLayer : TocAnnotationItem
{
}
