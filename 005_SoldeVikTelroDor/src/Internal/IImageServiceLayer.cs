namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks the wrapper of the layer of an image service; it adds no members.
/// </summary>
internal interface IImageServiceLayer : IFeatureLayer
{
}
