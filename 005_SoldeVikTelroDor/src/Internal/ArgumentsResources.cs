namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The property name a spatial reference parameter raises when its fallback changes.
/// </summary>
internal static class ArgumentsResources
{
    public static string coxr() => nameof(SpatialReferenceParameter.FallbackSpatialReference);
}
