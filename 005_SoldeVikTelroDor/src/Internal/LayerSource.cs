/*
 * Adds no members to SpatialReferenceBase; PolygonBuilder2.SetSource takes it as its source.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class LayerSource : SpatialReferenceBase
{
}
