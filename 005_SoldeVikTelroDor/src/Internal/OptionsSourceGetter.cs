namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the layer a GPX export reads.
/// </summary>
internal static class OptionsSourceGetter
{
    public static FeatureSource GetSource(GpxExportOptions options) => options.Source;
}
