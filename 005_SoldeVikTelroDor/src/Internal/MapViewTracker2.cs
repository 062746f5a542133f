/*
 * Supplies the feature layers selected in the active map view's table of contents. It raises
 * StateChanged when the active view changes, a draw completes, or the table-of-contents selection
 * changes. As in the all-layers tracker, platform events are subscribed for the first handler and
 * unsubscribed after the last one, through changedHandler. RefreshAsync restricts loading to the
 * currently selected layers.
 */
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tracks the selected feature layers of the active map view for interactive UI controls.
/// </summary>
internal sealed class MapViewTracker2 : LayerSourceBase2
{
    public event EventHandler StateChanged
    {
        add
        {
            // Only the first subscriber registers the platform events; later adds skip this block.
            if (changedHandler == null)
            {
                ActiveMapViewChangedEvent.Subscribe(OnActiveMapViewChanged);
                DrawCompleteEvent.Subscribe(OnDrawComplete);
                TOCSelectionChangedEvent.Subscribe(OnTocSelectionChanged);
            }

            changedHandler += value;
        }
        remove
        {
            changedHandler -= value;

            // Platform events are released only once the last handler has been removed.
            if (changedHandler == null)
            {
                ActiveMapViewChangedEvent.Unsubscribe(OnActiveMapViewChanged);
                DrawCompleteEvent.Unsubscribe(OnDrawComplete);
                TOCSelectionChangedEvent.Unsubscribe(OnTocSelectionChanged);
            }
        }
    }

    private void OnActiveMapViewChanged(
        ActiveMapViewChangedEventArgs args)
    {
        OnStateChanged();
    }

    private void OnDrawComplete(MapViewEventArgs args)
    {
        OnStateChanged();
    }

    private void OnTocSelectionChanged(MapViewEventArgs args)
    {
        OnStateChanged();
    }

    public MapViewTracker2()
    {
        OnStateChanged();
    }

    public override async Task RefreshAsync()
    {
        var mapView = MapView.Active;

        if (mapView is null)
            return;

        var layers = GetFeatureLayers();

        // Only members found in the captured selection pass; for example, with layers A and B
        // selected out of A, B and C, only A and B are loaded.
        await LoadLayersAsync(mapView, m => layers.Contains<MapMember>(m));
    }

    protected override IReadOnlyList<BasicFeatureLayer> GetFeatureLayers()
    {
        var mapView = MapView.Active;

        // Returns null, not an empty list, when no view is active.
        if (mapView is null)
            return null;

        // OfType drops selected layers that are not BasicFeatureLayer, such as group layers.
        return mapView
            .GetSelectedLayers()
            .OfType<BasicFeatureLayer>()
            .ToList();
    }
}
