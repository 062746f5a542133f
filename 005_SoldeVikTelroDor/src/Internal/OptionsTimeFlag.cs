namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a GPX export writes a zero date where a point has no time.
/// </summary>
internal static class OptionsTimeFlag
{
    public static bool IsEnabled(GpxExportOptions options) => options.ApplyTimeZone;
}
