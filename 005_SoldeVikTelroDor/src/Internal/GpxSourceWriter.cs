namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a feature to a GPX document.
/// </summary>
internal static class GpxSourceWriter
{
    public static void Add(IGpxSource gpx, GpxFeatureBase feature) => gpx.AddFeature(feature);
}
