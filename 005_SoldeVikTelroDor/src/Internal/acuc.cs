using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a layer's connection status.
/// </summary>
internal static class acuc
{
    public static ConnectionStatus efns(BasicRasterLayer layer) => layer.ConnectionStatus;
}
