namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layer a feature source stands for.
/// </summary>
internal static class aldd
{
    public static IGeometryLayer ewfx(FeatureSource2 source) => source.Item;
}
