using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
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
    /// Tells whether a layer of the active map shows the feature class (a feature class at its path).
    /// </summary>
    public static bool IsLayerInMap(FeatureClass featureClass) => featureClass != null && FindLayers(featureClass.GetPath()).Any();

    /// <summary>
    /// Removes the layers of the active map whose data source is the dataset at the path.
    /// </summary>
    public static Task RemoveLayersAsync(string path) => QueuedTask.Run(() =>
    {
        if (!string.IsNullOrEmpty(path))
            MapView.Active?.Map?.RemoveLayers(FindLayers(new Uri(path, UriKind.RelativeOrAbsolute)).ToList());
    });

    private static IEnumerable<Layer> FindLayers(Uri path) =>
        MapView.Active?.Map == null
            ? Enumerable.Empty<Layer>()
            : MapView.Active.Map.GetLayersAsFlattenedList().OfType<FeatureLayer>().Where(layer => layer.GetFeatureClass()?.GetPath() == path);

    /// <summary>
    /// Tells whether the view's map holds a layer.
    /// </summary>
    public static bool HasLayers(MapView view) => view?.Map != null && view.Map.GetLayersAsFlattenedList().Any();

    /// <summary>
    /// Zooms the view to the extent of its map's layers.
    /// </summary>
    public static Task<bool> ZoomToLayersAsync(MapView view) => view.ZoomToFullExtentAsync();
}
