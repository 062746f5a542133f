namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads how the KML export takes altitudes.
/// </summary>
internal static class InstanceHolder4392
{
    public static KmlAltitudeType eeoe(KmlExportSettings settings) => settings.AltitudeType;
}
