using SoldeVik.TelroDor.Configurator.Configs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the KML export's image format.
/// </summary>
internal static class acsa
{
    public static KmlImgFormat efjo(KmlExportSettings settings) => settings.ImageFormat;
}
