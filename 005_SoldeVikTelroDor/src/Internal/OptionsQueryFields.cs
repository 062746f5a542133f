namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fields the GPX export's query reads: every field (null), as the exporter reads the values by the source's field indexes.
/// </summary>
internal static class OptionsQueryFields
{
    public static string[] Get(GpxExportOptions options) => null;
}
