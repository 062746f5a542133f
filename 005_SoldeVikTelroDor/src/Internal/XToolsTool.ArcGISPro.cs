/*
 * Base for map tools whose work runs asynchronously in Go; CanExecute is true only when a map view
 * is active and its extent is non-null and non-empty, and StateChanged fires whenever the active
 * map view changes so listeners can re-read it.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

namespace SoldeVik.TelroDor.Internal;

public abstract class AsyncToolBase : CategorizedComponent
{
    private EventHandler? _stateChanged;

    public abstract Task Go();

    public event EventHandler? StateChanged
    {
        add
        {
            // Subscribing only for the first handler, and unsubscribing when the last is removed,
            // keeps the map-view subscription alive only while someone listens.
            if (_stateChanged is null)
                ActiveMapViewChangedEvent.Subscribe(OnActiveMapViewChanged, false);
            _stateChanged += value;
        }
        remove
        {
            _stateChanged -= value;
            if (_stateChanged is null)
                ActiveMapViewChangedEvent.Unsubscribe(OnActiveMapViewChanged);
        }
    }

    protected void OnStateChanged()
    {
        // Copying the delegate first avoids a null race if handlers are removed concurrently.
        var eh = _stateChanged;
        eh?.Invoke(this, EventArgs.Empty);
    }

    private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs args)
    {
        OnStateChanged();
    }

    public bool CanExecute
    {
        get
        {
            if (MapView.Active is null)
                return false;
            var extent = MapView.Active.Extent;
            if (extent is null || extent.IsEmpty)
                return false;
            return true;
        }
    }
}
