using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal abstract class LayerSourceBase2
{
    protected EventHandler? changedHandler;
    private bool _hasData;

    public abstract Task RefreshAsync();
    protected void OnStateChanged()
    {
        this.IsReady = this.HasFeatureLayers();
        if (this.changedHandler == null) { return; }
        this.changedHandler(this, EventArgs.Empty);
    }

    public bool IsReady
    {
        get { return this._hasData; }
        protected set { this._hasData = value; }
    }

    /// <summary>
    /// Determines whether there are feature layers.
    /// </summary>
    /// <returns><see langword="true"/> if there are feature layers, otherwise <see langword="false"/>.</returns>
    public bool HasFeatureLayers()
    {
        IReadOnlyList<BasicFeatureLayer>? layers = this.GetFeatureLayers();
        return layers != null && layers.Any();
    }

    /// <summary>
    /// Sets the selectability of every feature layer in the view's map
    /// to the result of <paramref name="filter"/> for that layer.
    /// </summary>
    protected static async Task LoadLayersAsync(MapView view, Func<MapMember, bool> filter)
    {
        List<BasicFeatureLayer> layers = view.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().ToList();
        await QueuedTask.Run(() =>
        {
            foreach (BasicFeatureLayer layer in layers)
            {
                layer.SetSelectable(filter(layer));
            }
        });
    }

    /// <summary>
    /// Returns a read-only list of individual
    /// <see cref="BasicFeatureLayer"/> members. Returns
    /// <see langword="null"/> when they are unable to be
    /// enumerated or otherwise accessed.
    /// </summary>
    protected abstract IReadOnlyList<BasicFeatureLayer>? GetFeatureLayers();
}
