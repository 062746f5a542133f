/*
 * Carries only an inherited spatial reference, which PolygonBuilder2.SetContext reads.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class ProcessingContext : SpatialReferenceBase
{
}
