using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The map the commands work on: the active map view, with its selected layers and tables.
/// </summary>
internal sealed class MapContextProvider
{
    public static MapContextProvider Instance { get; } = new MapContextProvider();

    public IMapContext ActiveContext => MapView.Active?.ToMapViewModel();
}
