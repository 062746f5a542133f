/*
 * Tracks toggle state for a map overlay tool over the connected feature layers selected in the
 * active map view that the subclass accepts. It listens to table-of-contents selection and
 * active-view changes only while StateChanged has handlers, and recomputes IsActive and IsEnabled
 * on each change. Invoke toggles the tool: when enabled it passes each layer to the overlay
 * manager's ApplyToLayer, otherwise it refreshes, validates and runs the overlay for the layers,
 * then raises StateChanged. Both paths count a click statistic and commit it. SymbolOverlay builds
 * a marker symbol from ShowDirectionsTool settings and adds or updates map overlays with it.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.Tools.Overlay;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal abstract class FeatureLayerToolBase : CategorizedComponent
{
    protected IMapOverlay overlay;
    private EventHandler stateChanged;
    private bool isActive = false;
    private bool isEnabled = false;

    public event EventHandler StateChanged
    {
        // Map events are subscribed only when the first handler arrives, so the tool reacts to map
        // changes only while something observes its state.
        add
        {
            var hasSubscribers = stateChanged != null;
            if (!hasSubscribers)
            {
                TOCSelectionChangedEvent.Subscribe(OnTocSelectionChanged, false);
                ActiveMapViewChangedEvent.Subscribe(OnActiveMapViewChanged, false);
            }
            stateChanged += value;
        }
        // When the last handler is removed the delegate becomes null and both map events are
        // unsubscribed, mirroring the add accessor.
        remove
        {
            stateChanged -= value;
            if (stateChanged == null)
            {
                TOCSelectionChangedEvent.Unsubscribe(OnTocSelectionChanged);
                ActiveMapViewChangedEvent.Unsubscribe(OnActiveMapViewChanged);
            }
        }
    }

    /// <summary>
    /// Subclass filter applied in GetLayers after the connection check.
    /// </summary>
    protected abstract bool IsAcceptable(FeatureLayer p0);
    private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs args)
    {
        UpdateState();
    }

    private void OnTocSelectionChanged(MapViewEventArgs args)
    {
        UpdateState();
    }

    private void OnStateChanged()
    {
        if (this.stateChanged == null)
        {
            return;
        }
        this.stateChanged?.Invoke(this, EventArgs.Empty);
    }
    /// <summary>
    /// IsActive reflects the selection in the active view at construction time, while IsEnabled
    /// stays false until UpdateState checks the overlays.
    /// </summary>
    public FeatureLayerToolBase()
    {
        IsEnabled = false;
        IsActive = this.GetLayers().Any();
        XtSingleton<OverlayManager>.Instance.OverlaysRemoved += OnAllOverlaysRemoved;
    }

    public bool IsActive
    {
        get
        {
            return this.isActive;
        }
        set
        {
            this.isActive = value;
        }
    }
    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
        set
        {
            this.isEnabled = value;
        }
    }

    /// <summary>
    /// With two acceptable layers selected and one without an overlay, IsActive is true and
    /// IsEnabled false; the Count guard matters because All on an empty list returns true.
    /// </summary>
    private void UpdateState()
    {
        var layers = this.GetLayers().ToList();
        IsActive = layers.Count > 0;
        IsEnabled = layers.Count > 0 && layers.All(this.HasOverlay);
        this.OnStateChanged();
    }
    /// <summary>
    /// StateChanged is raised after either branch, even when that branch returned early.
    /// </summary>
    public async Task Invoke()
    {
        if (IsEnabled)
        {
            this.RemoveOverlays();
        }
        else
        {
            await this.ApplyAsync();
        }
        this.OnStateChanged();
    }

    private void RemoveOverlays()
    {
        var mapView = MapView.Active;
        if (mapView is null)
            return;

        // Both guards return before the click is counted, so ignored calls leave the statistics
        // untouched.
        if (!IsEnabled)
            return;

        // Log tool click for statistics.
        StatisticsManager.IncreaseValue(GetType().Name, StatisticsPropertyType.Click);
        try
        {
            var layers = this.GetLayers().ToList();
            if (!layers.Any()) return;

            foreach (var layer in layers)
            {
                XtSingleton<OverlayManager>.Instance.ApplyToLayer(mapView, layer, this.overlay);
            }

            // Reached only when every ApplyToLayer call succeeds; an empty layer list returns
            // earlier and leaves IsEnabled set.
            this.IsEnabled = false;
        }
        catch (Exception e)
        {
            Trace.TraceError(e.ToString());
            throw;
        }
        finally
        {
            // Commits on every path after the click was counted, including early returns and
            // rethrown exceptions.
            StatisticsManager.CommitProperties(GetType().Name, false);
        }
    }

    /// <summary>
    /// Filtering is deferred, so callers call ToList to count and iterate the same result.
    /// </summary>
    protected IEnumerable<FeatureLayer> GetLayers()
    {
        var mapView = MapView.Active;
        if (mapView is null)
            return Enumerable.Empty<FeatureLayer>();

        return mapView.GetSelectedLayers().OfType<FeatureLayer>()
            .Where(layer => layer.ConnectionStatus == ConnectionStatus.Connected)
            .Where(IsAcceptable)
            ;
    }
    private async Task ApplyAsync()
    {
        var mapView = MapView.Active;
        if (mapView is null)
            return;

        if (IsEnabled)
            return;

        // Log tool click for statistics.
        StatisticsManager.IncreaseValue(GetType().Name, StatisticsPropertyType.Click);
        try
        {
            // The refresh runs before the layer check, so it happens even when no acceptable
            // layers are selected.
            await XtSingleton<OverlayManager>.Instance.RefreshAsync(mapView, this.overlay);

            var layers = this.GetLayers().ToList();
            if (!layers.Any()) return;

            // Validate can return a warning to show and a null list to stop without enabling the
            // tool.
            var (message, displayableLayers) = await this.Validate(layers);
            if (!String.IsNullOrEmpty(message))
                MessageBox.Show(message, this.GetType().Name, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            if (displayableLayers == null)
                return;

            await XtSingleton<OverlayManager>.Instance.RunForLayersAsync(mapView, displayableLayers, this.overlay);
            // IsEnabled becomes true only after RunForLayersAsync completes without throwing.
            this.IsEnabled = true;
        }
        catch (Exception e)
        {
            Trace.TraceError(e.ToString());
            throw;
        }
        finally
        {
            StatisticsManager.CommitProperties(GetType().Name, false);
        }
    }
    /// <summary>
    /// By default every layer passes, with no message.
    /// </summary>
    protected virtual Task<(string Message, IEnumerable<FeatureLayer> layers)> Validate(IEnumerable<FeatureLayer> a)
    {
        return Task.FromResult<(string, IEnumerable<FeatureLayer>)>((null, a));
    }

    /// <summary>
    /// A null MapView or one equal to the active view clears IsEnabled; StateChanged is raised in
    /// every case.
    /// </summary>
    private void OnAllOverlaysRemoved(object sender, AllOverlaysRemovedEventArgs args)
    {
        var mapView = args.MapView;
        if (mapView is null || (args.MapView == MapView.Active))
            this.IsEnabled = false;
        this.OnStateChanged();
    }
    /// <summary>
    /// Used as the All predicate in UpdateState, always checked against the current active view.
    /// </summary>
    private bool HasOverlay(FeatureLayer layer)
    {
        return XtSingleton<OverlayManager>.Instance.ShouldProcess(MapView.Active, layer, this.overlay);
    }
}

/// <summary>
/// AttachLayer builds the shared symbol reference that CreateOverlayAsync and Update reuse, so it
/// must run first, and each later call replaces the symbol for all overlays.
/// </summary>
internal sealed class SymbolOverlay : IMapOverlay
{
    private readonly string key = "SoldeVik_MapOverlay_Model";
    private CIMSymbolReference symbolReference;
    public string Key
    {
        get
        {
            return this.key;
        }
    }
    public void AttachLayer(FeatureLayer layer)
    {
        esriGeometryType shapeType;
        CIMColor color;
        CIMMarker marker;
        CIMMultiLayerSymbol symbol;
        var tool = XtSingleton<ShowDirectionsTool>.Instance;
        shapeType = layer.ShapeType;
        color = ColorFactory.Instance.CreateColor(tool.ArrowColor);
        marker = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructMarker(color, tool.ArrowSymbolSize, SimpleMarkerStyle.Triangle);
        // The marker is rotated -90 degrees; with AngleToLine set, that angle is measured from the
        // line's direction.
        marker.Rotation = -90;
        CIMMarkerPlacementAlongLineSameSize placement;
        // A marker is repeated every tool.Interval along the line, with no offset from it.
        placement = new()
        {
            AngleToLine = true,
            Offset = 0,
            PlacementTemplate = new[] { tool.Interval }
        };
        marker.MarkerPlacement = placement;
        // Polygon layers get a polygon symbol and every other shape type gets a line symbol; in
        // both cases the triangle marker replaces all default symbol layers.
        if (shapeType == esriGeometryType.esriGeometryPolygon)
        {
            symbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPolygonSymbol();
        }
        else
        {
            symbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructLineSymbol();
        }
        symbol.SymbolLayers = new CIMSymbolLayer[] { marker };
        this.symbolReference = symbol.MakeSymbolReference();
    }
    public Task<IDisposable> CreateOverlayAsync(MapView mapView, Geometry geometry)
    {
        return mapView.AddOverlayAsync(geometry, this.symbolReference);
    }
    public void Update(MapView mapView, IDisposable disposable, Geometry geometry)
    {
        mapView.UpdateOverlay(disposable, geometry, this.symbolReference);
    }
}
