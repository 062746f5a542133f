/*
 * Carries only the inherited spatial reference, for PolygonWriter2.SetSpatialReference.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SpatialInput : SpatialReferenceBase
    {
    }
}
