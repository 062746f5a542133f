namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the KML export's altitude options.
/// </summary>
internal static class InstanceHolder4412
{
    public static AltitudeOptions eeoi(ExportOptions2 options) => options.Layout;
}
