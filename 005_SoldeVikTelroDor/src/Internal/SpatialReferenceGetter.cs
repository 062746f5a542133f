using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SpatialReferenceGetter
{
    public static ISpatialReference cvuc(IEnvelope envelope) => envelope.SpatialRef;
}
