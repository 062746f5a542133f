namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a GPX export keeps the layer's other attributes.
/// </summary>
internal static class OptionsExtendedFlag
{
    public static bool IsEnabled(GpxExportOptions options) => options.IncludeAllFeatures;
}
