/*
 * Keeps one FeatureOverlayManager for each map view and feature layer pair, attaches map overlays
 * to these managers, and refreshes or removes them as map events arrive. Callers add overlays
 * through RunForLayersAsync, which creates a pair's manager on first use. Layer removal, map
 * closing and explicit removal calls detach entries and drop any manager left empty. A single
 * shared CancellationTokenSource is cancelled by Escape, by draw starts and by camera changes, and
 * GetCancellationToken replaces it once cancelled so later work gets a live token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

using SoldeVik.TelroDor.Tools.Overlay;
using ArcGIS.Desktop.Internal.Mapping.TOC;

namespace SoldeVik.TelroDor.Internal {
    internal sealed class OverlayManager {
        /// <summary>
        /// Only property-change notifications that carry this hint lead to an overlay refresh; all
        /// other hints are skipped.
        /// </summary>
        private const MapMemberEventHint OverlayRelevantHint = (MapMemberEventHint)20;

        public event EventHandler Refreshed;

        public event EventHandler<AllOverlaysRemovedEventArgs> OverlaysRemoved;

        /// <summary>
        /// FindItem matches pairs by reference equality of both MapView and Layer, and
        /// UpdateLayerAsync adds a manager only when none matches.
        /// </summary>
        private readonly List<FeatureOverlayManager> _items = new();

        /// <summary>
        /// GetCancellationToken replaces this source rather than resetting it, so tokens already
        /// handed out stay cancelled.
        /// </summary>
        private CancellationTokenSource _cancellation = new();

        public OverlayManager() {
            MapMemberPropertiesChangedEvent.Subscribe(OnMapMemberPropertiesChanged, false);
            LayersRemovedEvent.Subscribe(OnLayersRemoved, false);
            MapViewCameraChangedEvent.Subscribe(OnMapViewCameraChanged, false);
            DrawStartedEvent.Subscribe(OnDrawStarted, false);
            MapClosedEvent.Subscribe(OnMapClosed, false);
            // The key handler is attached through the dispatcher because the main window must be
            // reached on the UI thread. If there is no main window at that moment, Escape never
            // cancels work.
            Application.Current.Dispatcher.Invoke(new Action(AttachKeyHandler));
        }

        /// <summary>
        /// Escape cancels whatever work holds the shared token but does not create a new source.
        /// </summary>
        private void OnWindowKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                _cancellation.Cancel();
            }
        }

        /// <summary>
        /// Does nothing while no managers exist. For each matching hint, every changed feature
        /// layer is checked against every map view, and each matching manager is reset, reselected
        /// and refreshed in turn. Exceptions are logged here because an exception escaping an async
        /// void method would be raised on the synchronization context.
        /// </summary>
        private async void OnMapMemberPropertiesChanged(MapMemberPropertiesChangedEventArgs args) {
            try {
                if (_items.Count == 0) {
                    return;
                }

                foreach (var hint in args.EventHints) {
                    if (hint != OverlayRelevantHint) {
                        continue;
                    }

                    var layers = args.MapMembers
                        .OfType<FeatureLayer>()
                        .ToArray();
                    var mapViews = ActiveMapView.GetAllMapViews(true)
                        .ToArray();

                    foreach (var layer in layers) {
                        foreach (var mapView in mapViews) {
                            var item = FindItem(mapView, layer);
                            if (item is null) {
                                continue;
                            }

                            item.ResetGate();
                            item.UpdateSelection(_cancellation.Token);
                            await item.RefreshAsync(_cancellation.Token, false);
                        }
                    }
                }
            } catch (Exception ex) {
                SingletonHolder0275.LogException(ex);
            }
        }

        /// <summary>
        /// Only map views showing the removed layer's map are checked. RemoveFromLayer passes a
        /// null overlay to RemoveEntry and drops the manager only if HasEntries is false
        /// afterwards.
        /// </summary>
        private void OnLayersRemoved(LayerEventsArgs args) {
            try {
                var layers = args.Layers
                    .OfType<FeatureLayer>()
                    .ToArray();
                var mapViews = ActiveMapView.GetAllMapViews(true)
                    .ToArray();

                foreach (var layer in layers) {
                    foreach (var mapView in mapViews
                        .Where(v => v.Map == layer.Map)) {
                        RemoveFromLayer(mapView, layer, null);
                    }
                }
            } catch (Exception ex) {
                SingletonHolder0275.LogException(ex);
            }
        }

        private void OnDrawStarted(MapViewEventArgs args) {
            _cancellation.Cancel();
        }

        /// <summary>
        /// Cancels work in flight first. Then, if overlays are enabled, it takes a fresh token and
        /// refreshes every manager on the queued task. It iterates a snapshot of _items so that
        /// changes during the awaits cannot break the loop. Cancellation is ignored; any other
        /// exception is logged.
        /// </summary>
        private async void OnMapViewCameraChanged(MapViewCameraChangedEventArgs args) {
            _cancellation.Cancel();
            if (!IsEditOverlaysEnabled()) {
                return;
            }

            var token = GetCancellationToken();
            try {
                await QueuedTask.Run(async () => {
                    foreach (var item in _items.ToArray()) {
                        item.UpdateSelection(token);
                        await item.RefreshAsync(token, true);
                    }
                });
            } catch (OperationCanceledException) {
            } catch (Exception ex) {
                SingletonHolder0275.LogException(ex);
            }
        }

        private void OnMapClosed(MapClosedEventArgs args) {
            RemoveForMapView(args.MapPane.MapView);
        }

        /// <summary>
        /// Layers are handled one after another on the queued task, and each one finishes before
        /// the next starts.
        /// </summary>
        public Task RunForLayersAsync(MapView mapView, IEnumerable<FeatureLayer> layers, IMapOverlay overlay) {
            return QueuedTask.Run(async () => {
                foreach (var layer in layers) {
                    await UpdateLayerAsync(mapView, layer, overlay);
                }
            });
        }

        /// <summary>
        /// Returns at once when the pair's manager already holds this overlay. Otherwise it creates
        /// and registers a missing manager, raising Refreshed only in that case, then adds the
        /// overlay and refreshes with false as the flag. Each GetCancellationToken call can return
        /// a new token if cancellation happens in between.
        /// </summary>
        private async Task UpdateLayerAsync(MapView mapView, FeatureLayer layer, IMapOverlay overlay) {
            try {
                if (ShouldProcess(mapView, layer, overlay)) {
                    return;
                }

                var item = FindItem(mapView, layer);
                if (item is null) {
                    item = new FeatureOverlayManager(mapView, layer);
                    _items.Add(item);
                    OnRefreshed();
                }

                item.AddEntry(overlay);
                item.UpdateSelection(GetCancellationToken());
                await item.RefreshAsync(GetCancellationToken(), false);
            } catch (OperationCanceledException) {
            }
        }

        /// <summary>
        /// Delegates to RemoveFromLayer, which detaches this overlay from the pair and drops the
        /// manager once it is empty.
        /// </summary>
        public void ApplyToLayer(MapView mapView, FeatureLayer layer, IMapOverlay overlay) {
            RemoveFromLayer(mapView, layer, overlay);
        }

        /// <summary>
        /// Refreshes only the managers of this map view that contain the overlay, passing true as
        /// the flag. Cancellation ends the loop without an error.
        /// </summary>
        public Task RefreshAsync(MapView mapView, IMapOverlay overlay) {
            return QueuedTask.Run(async () => {
                try {
                    foreach (var item in GetItems(mapView)
                        .Where(i => i.ContainsEntry(overlay))) {
                        await item.RefreshAsync(GetCancellationToken(), true);
                    }
                } catch (OperationCanceledException) {
                }
            });
        }

        /// <summary>
        /// Returns false when the pair has no manager.
        /// </summary>
        public bool ShouldProcess(MapView mapView, FeatureLayer layer, IMapOverlay overlay) {
            var item = FindItem(mapView, layer);
            return item is not null && item.ContainsEntry(overlay);
        }

        public bool CanHandle(IMapHolder holder) {
            // A null holder, or one that EnvelopeExtractor.Unwrap does not turn into a MapView,
            // gives false.
            var mapView = holder is not null ? EnvelopeExtractor.Unwrap<MapView>(holder) : null;
            return mapView is not null && HasItems(mapView);
        }

        public void RemoveOverlays(IMapHolder holder) {
            var mapView = holder is not null ? EnvelopeExtractor.Unwrap<MapView>(holder) : null;
            RemoveForMapView(mapView);
        }

        private void RemoveForMapView(MapView mapView) {
            if (mapView is null) {
                return;
            }

            // GetItems returns a FindAll copy, so removing from _items inside this loop is
            // allowed. Both events below fire even when the view had no managers.
            foreach (var item in GetItems(mapView)) {
                item.RemoveEntry(null);
                _items.Remove(item);
            }

            OnRefreshed();
            OverlaysRemoved?.Invoke(this, new AllOverlaysRemovedEventArgs(mapView));
        }

        public void ClearAll() {
            // Returns early with no events when nothing is registered. Otherwise it empties every
            // manager and raises OverlaysRemoved with a null map view.
            if (_items.Count == 0) {
                return;
            }

            foreach (var item in _items) {
                item.RemoveEntry(null);
            }

            _items.Clear();
            OnRefreshed();
            OverlaysRemoved?.Invoke(this, new AllOverlaysRemovedEventArgs(null));
        }

        private void OnRefreshed() {
            Refreshed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// When the setting is off, all overlays are cleared as a side effect, so the camera-change
        /// handler also removes existing managers.
        /// </summary>
        private bool IsEditOverlaysEnabled() {
            var isEnabled = SingletonHolder2275.cnxh(SingletonHolder2025.cnvj(), StringResourceDecoder.Decode("", 60154), true);
            if (!isEnabled) {
                ClearAll();
            }

            return isEnabled;
        }

        /// <summary>
        /// For example, after Escape cancels the source, the next call disposes it and returns a
        /// token from a new source, so a later refresh can run.
        /// </summary>
        private CancellationToken GetCancellationToken() {
            if (_cancellation.IsCancellationRequested) {
                _cancellation.Dispose();
                _cancellation = new CancellationTokenSource();
            }

            return _cancellation.Token;
        }

        /// <summary>
        /// The overlay goes straight to RemoveEntry. The manager is dropped and Refreshed raised
        /// only when HasEntries becomes false.
        /// </summary>
        private void RemoveFromLayer(MapView mapView, FeatureLayer layer, IMapOverlay overlay = null) {
            var item = FindItem(mapView, layer);
            if (item is null) {
                return;
            }

            item.RemoveEntry(overlay);
            if (!item.HasEntries) {
                _items.Remove(item);
                OnRefreshed();
            }
        }

        private FeatureOverlayManager FindItem(MapView mapView, FeatureLayer layer) {
            return _items.Find(item => item.MapView == mapView && item.Layer == layer);
        }

        private bool HasItems(MapView mapView) {
            return _items.Any(item => item.MapView == mapView);
        }

        private List<FeatureOverlayManager> GetItems(MapView mapView) {
            return _items.FindAll(item => item.MapView == mapView);
        }

        /// <summary>
        /// PreviewKeyDown is a tunneling WPF event, so Escape reaches this handler before focused
        /// controls can mark it handled.
        /// </summary>
        private void AttachKeyHandler() {
            var window = Application.Current.MainWindow;
            if (window is not null) {
                window.PreviewKeyDown += OnWindowKeyDown;
            }
        }
    }
}
