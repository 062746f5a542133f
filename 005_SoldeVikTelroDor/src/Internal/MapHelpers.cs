using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a tool's output to the map.
/// </summary>
internal static class MapHelpers
{
    /// <summary>
    /// Adds the dataset at the path as a layer of the container, or of the active map; without either, nothing is added.
    /// </summary>
    public static Task AddLayerAsync(string path, ILayerContainerEdit container) => QueuedTask.Run(() =>
    {
        ILayerContainerEdit target = container ?? MapView.Active?.Map;
        if (target != null && !string.IsNullOrEmpty(path))
            LayerFactory.Instance.CreateLayer(new Uri(path), target);
    });

    /// <summary>
    /// Tells whether the view's map holds a layer.
    /// </summary>
    public static bool HasLayers(MapView view) => view?.Map != null && view.Map.GetLayersAsFlattenedList().Any();

    /// <summary>
    /// Zooms the view to the extent of its map's layers.
    /// </summary>
    public static Task<bool> ZoomToLayersAsync(MapView view) => view.ZoomToFullExtentAsync();
}
