/*
 * Supplies every feature layer of the active map and raises StateChanged when layers are added or
 * removed or the active map view changes. The platform event subscriptions are made only when the
 * first handler attaches and released when the last one detaches, using the shared changedHandler
 * delegate from the base class. Each platform event funnels into the base class's parameterless
 * OnStateChanged, which the constructor also calls once.
 */
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Tracks the feature layers of the active map when layers are added or removed.
    /// </summary>
    internal sealed class LayerEventTracker
        : LayerSourceBase2
    {
        public event EventHandler StateChanged
        {
            add
            {
                // Checked before += so only the first subscriber registers the three platform
                // events; later adds find changedHandler non-null and skip them.
                if (changedHandler == null)
                {
                    LayersAddedEvent.Subscribe(OnLayersAdded);
                    LayersRemovedEvent.Subscribe(OnLayersRemoved);
                    ActiveMapViewChangedEvent.Subscribe(OnStateChanged);
                }
                changedHandler += value;
            }
            remove
            {
                changedHandler -= value;

                // Checked after -= so the platform events are released only once no handlers
                // remain.
                if (changedHandler == null)
                {
                    LayersAddedEvent.Unsubscribe(OnLayersAdded);
                    LayersRemovedEvent.Unsubscribe(OnLayersRemoved);
                    ActiveMapViewChangedEvent.Unsubscribe(OnStateChanged);
                }
            }
        }

        private void OnLayersAdded(LayerEventsArgs args)
        {
            OnStateChanged();
        }

        private void OnLayersRemoved(LayerEventsArgs args)
        {
            OnStateChanged();
        }

        private void OnStateChanged(ActiveMapViewChangedEventArgs args)
        {
            OnStateChanged();
        }

        public LayerEventTracker()
        {
            OnStateChanged();
        }

        public override async Task RefreshAsync()
        {
            var mapView = MapView.Active;

            if (mapView is null)
                return;

            // The predicate accepts every member, so all layers are loaded; with no active view
            // nothing is loaded.
            await LoadLayersAsync(mapView, m => true);
        }

        protected
        override IReadOnlyList<BasicFeatureLayer> GetFeatureLayers()
        {
            var mapView = MapView.Active;

            // Returns null rather than an empty list when no map view is active.
            if (mapView is null)
                return null;

            // GetLayersAsFlattenedList descends into group layers, and OfType keeps only
            // BasicFeatureLayer instances, dropping the group layers themselves and non-feature
            // layers.
            var mapMembers = mapView.Map
            .GetLayersAsFlattenedList()
            .OfType<BasicFeatureLayer>()
            .ToList();

            return mapMembers;
        }
    }
}
