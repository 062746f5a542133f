/*
 * Reacts to the active map view changing, a map view being initialised and the table-of-contents
 * selection changing, sending each of these into NotifyStateChanged. Platform subscriptions exist
 * only while StateChanged has at least one handler. GetMembers gathers the layers and standalone
 * tables selected in the active view, and ExecuteAsync hands FindMembersAsync a filter limited to
 * that selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MapViewStateWatcher : MapMemberTasks
{
    public event EventHandler? StateChanged
    {
        add
        {
            // Attach to the platform events only when the first handler arrives, keeping one
            // subscription per event.
            if (this.Changed == null)
            {
                ActiveMapViewChangedEvent.Subscribe(this.OnActiveMapViewChanged);
                MapViewInitializedEvent.Subscribe(this.OnMapViewInitialized);
                TOCSelectionChangedEvent.Subscribe(this.OnTocSelectionChanged);
            }
            this.Changed += value;
        }
        remove
        {
            this.Changed -= value;
            if (this.Changed == null)
            {
                ActiveMapViewChangedEvent.Unsubscribe(this.OnActiveMapViewChanged);
                MapViewInitializedEvent.Unsubscribe(this.OnMapViewInitialized);
                TOCSelectionChangedEvent.Unsubscribe(this.OnTocSelectionChanged);
            }
        }
    }

    private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs _) { this.NotifyStateChanged(); }

    private void OnMapViewInitialized(MapViewEventArgs _) { this.NotifyStateChanged(); }

    private void OnTocSelectionChanged(MapViewEventArgs _) { this.NotifyStateChanged(); }

    /// <summary>
    /// Creates a new instance of <see cref="MapViewStateWatcher"/>.
    /// </summary>
    public MapViewStateWatcher() { this.NotifyStateChanged(); }

    public override async Task ExecuteAsync()
    {
        MapView? view = MapView.Active;
        if (view == null) { return; }
        IReadOnlyList<MapMember>? members = this.GetMembers();
        // The selection is read once before the call, so the filter checks each member against
        // that list instead of querying the view again.
        await FindMembersAsync(view, m => members.Contains(m));
    }

    /// <summary>
    /// Returns a read-only list of the selected layers and standalone tables
    /// of the active view. Returns <see langword="null"/> when
    /// there is no active view.
    /// </summary>
    protected override IReadOnlyList<MapMember>? GetMembers()
    {
        MapView? view = MapView.Active;
        if (view == null) { return null; }
        // OfType<MapMember> widens the selected layers so they can be joined with the selected
        // tables; layers come first in the result.
        return Enumerable.OfType<MapMember>(view.GetSelectedLayers())
            .Concat(view.GetSelectedStandaloneTables()).ToList();
    }
}
