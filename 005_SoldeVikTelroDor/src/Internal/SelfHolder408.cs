using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geometry type of an output feature class parameter.
/// </summary>
internal static class SelfHolder408
{
    public static GeometryType fjyx(OutputFeatureClassParameter parameter) => parameter.Geometry;
}
