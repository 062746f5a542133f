namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the KML export's settings.
/// </summary>
internal static class InstanceHolder3942
{
    public static KmlExportSettings eeks(ExportOptions2 options) => options.Options;
}
