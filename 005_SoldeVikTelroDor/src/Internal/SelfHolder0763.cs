namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a layer's geometries have z values.
/// </summary>
internal static class SelfHolder0763
{
    public static bool HasZ(FeatureSource source) => source.GetHasZ();
}
