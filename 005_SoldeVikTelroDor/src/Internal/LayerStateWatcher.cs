/*
 * Reacts to layers being added to or removed from a map and to the active map view changing,
 * funnelling each of these platform events into NotifyStateChanged. The StateChanged accessors
 * keep the platform subscriptions attached only while at least one handler is attached.
 * ExecuteAsync and GetMembers both read the currently active view and cover every member of its
 * map.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

namespace SoldeVik.TelroDor.Internal;

internal sealed class LayerStateWatcher : MapMemberTasks
{
    public event EventHandler? StateChanged
    {
        add
        {
            // Subscribe to the platform events only for the first handler, so each is attached
            // once however many handlers are added.
            if (this.Changed == null)
            {
                LayersAddedEvent.Subscribe(this.OnLayerAdd);
                LayersRemovedEvent.Subscribe(this.OnLayerRemove);
                ActiveMapViewChangedEvent.Subscribe(this.OnActiveMapViewChanged);
            }
            this.Changed += value;
        }
        remove
        {
            this.Changed -= value;
            // Once the last handler is removed, detach from the platform events so the watcher no
            // longer reacts to them.
            if (this.Changed == null)
            {
                LayersAddedEvent.Unsubscribe(this.OnLayerAdd);
                LayersRemovedEvent.Unsubscribe(this.OnLayerRemove);
                ActiveMapViewChangedEvent.Unsubscribe(this.OnActiveMapViewChanged);
            }
        }
    }

    private void OnLayerAdd(LayerEventsArgs _) { this.NotifyStateChanged(); }

    private void OnLayerRemove(LayerEventsArgs _) { this.NotifyStateChanged(); }

    private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs _) { this.NotifyStateChanged(); }

    /// <summary>
    /// Creates a new instance of <see cref="LayerStateWatcher"/>.
    /// </summary>
    public LayerStateWatcher() { this.NotifyStateChanged(); }

    public override async Task ExecuteAsync()
    {
        MapView? view = MapView.Active;
        if (view == null) { return; }
        await FindMembersAsync(view, _ => true);
    }

    /// <summary>
    /// Returns a read-only list of the map members of the active
    /// view. Returns <see langword="null"/> when there is no
    /// active view.
    /// </summary>
    protected override IReadOnlyList<MapMember>? GetMembers()
    {
        MapView? view = MapView.Active;
        if (view == null) { return null; }
        return view.Map.GetMapMembersAsFlattenedList();
    }
}
