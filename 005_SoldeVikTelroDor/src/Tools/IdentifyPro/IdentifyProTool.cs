/*
 * Backs an identify map tool and the actions taken on its results. Identify turns a client-space
 * geometry into a map envelope, widening a click by the selection tolerance. It picks candidate
 * layers by IdentifyType and queries each one on the MCT for intersecting object IDs. It then
 * reports the records through IdentifyCompleted and flashes the hits. Found records build up in
 * _objects across calls until isNew, Clear or Remove trims them, and the flash, zoom, pan, select,
 * bookmark and delete helpers group records by layer through GetFeatures or by table through
 * GetRows. StateChanged hooks the framework's tool and map-view events when its first handler
 * arrives and unhooks them when its last handler leaves.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Events;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.IdentifyPro;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class IdentifyProTool : ComponentBase, IItemSource {
    /// <summary>
    /// Combined StateChanged handlers; null means nobody is listening and the framework events are
    /// not hooked.
    /// </summary>
    private EventHandler _stateChangedHandler;

    public event EventHandler StateChanged {
        add {
            // Subscribes only when going from zero handlers to one, so the framework events are
            // hooked once however many listeners attach.
            if (_stateChangedHandler == null) {
                ActiveToolChangedEvent.Subscribe(ActiveToolChangedHandler, false);
                ActiveMapViewChangedEvent.Subscribe(ActiveMapViewChangedHandler, false);
            }

            this._stateChangedHandler = (EventHandler) Delegate.Combine(this._stateChangedHandler, value);
        }
        remove {
            this._stateChangedHandler = (EventHandler) Delegate.Remove(this._stateChangedHandler, value);
            // Unhooks the framework events only after the last handler is removed; while any
            // handler remains the subscriptions stay.
            if (this._stateChangedHandler is not null) return;
            ActiveToolChangedEvent.Unsubscribe(ActiveToolChangedHandler);
            ActiveMapViewChangedEvent.Unsubscribe(ActiveMapViewChangedHandler);
        }
    }

    /// <summary>
    /// Any change of active map view is reported, since it changes what the tool can act on.
    /// </summary>
    private void ActiveMapViewChangedHandler(ActiveMapViewChangedEventArgs args) {
        RaiseStateChangedEvent();
    }

    private void ActiveToolChangedHandler(ToolEventArgs args) {
        // Only switches into or out of this tool matter. For example, changing from another tool
        // to ToolID, or from ToolID to another tool, raises the event; switching between two other
        // tools does not.
        if (string.Equals(args.CurrentID, ToolID) || string.Equals(args.PreviousID, ToolID)) {
            RaiseStateChangedEvent();
        }
    }

    private void RaiseStateChangedEvent() {
        // Copies the delegate to a local so a remove between the null check and the call cannot
        // leave a null to invoke.
        EventHandler handler = this._stateChangedHandler;
        if (handler is null) return;
        handler(this, EventArgs.Empty);
    }
    
    #region Events

    /// <summary>
    /// Identify tool identifying event
    /// </summary>
    public event EventHandler Identifying;

    /// <summary>
    /// Identify tool identified event
    /// </summary>
    public event EventHandler<ItemsChangedEventArgs2> IdentifyCompleted;

    #endregion

    #region Constants

    /// <summary>
    /// The ID of the Identify tool
    /// </summary>
    public const string ToolID = "soldevik_mapping_IdentifyProTool";

    #endregion

    #region Private properties

    private CIMSymbol _pointSymbol;

    private CIMSymbol _polylineSymbol;

    private CIMSymbol _polygonSymbol;

    /// <summary>
    /// Records found by earlier identifies, kept so a feature hit again returns the same record
    /// instance rather than a new one.
    /// </summary>
    private readonly List<IFeatureRecord> _objects = new();

    /// <summary>
    /// Map envelopes of the identifies since the last reset; cleared together with _objects.
    /// </summary>
    private readonly List<Envelope> _envelops = new();

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public IdentifyProTool() {
    }

    /// <summary>
    /// Runs one identify pass; tocItems matters only for IdentifyType.Custom, inSelection limits
    /// hits to selected features, and isNew discards earlier results first. The finally block
    /// always raises IdentifyCompleted, with a null list when no layers qualify or an exception
    /// occurs, so listeners paired with Identifying always get a completion.
    /// </summary>
    public async Task Identify(Geometry geometry, IdentifyType identifyType, IEnumerable<ITableItem> tocItems, bool inSelection, bool isNew) {
        var mapView = MapView.Active;
        if (mapView is null) return;
        var map = mapView.Map;
        if (map is null) return;
        // Raised before any work and only after an active map view and map exist; otherwise
        // neither event fires.
        OnIdentifying();
        Dictionary<BasicFeatureLayer, List<long>> features = null;
        IReadOnlyList<IFeatureRecord> identifyResult = null;
        try {
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Identify);
            if (isNew) {
                _envelops.Clear();
                _objects.Clear();
            }

            var envelope = geometry.Extent;

            // A zero-width extent is treated as a click. A square of SelectionTolerance on each
            // side is built in client coordinates, e.g. a click at (200, 150) with tolerance 3
            // gives corners (197, 153) and (203, 147), before conversion to map units.
            if (envelope.Width == 0d) {
                var point = envelope.Center;
                var pixelSize = SelectionEnvironment.SelectionTolerance;
                var p1 = new Point(point.X - pixelSize, point.Y + pixelSize);
                var p2 = new Point(point.X + pixelSize, point.Y - pixelSize);
                envelope = await GetEnvelope(p1, p2, mapView, map.SpatialReference);
            } else {
                // A dragged shape uses the top-left and bottom-right corners of its extent, also
                // in client coordinates, converted the same way.
                envelope = await GetEnvelope(new Point(envelope.XMin, envelope.YMax), new Point(envelope.XMax, envelope.YMin),
                    mapView, map.SpatialReference);
            }
            
            _envelops.Add(envelope);

            // Only BasicFeatureLayerItem2 entries of tocItems become layers; other item kinds are
            // silently ignored.
            var layers = GetLayers(mapView, identifyType, tocItems.OfType<BasicFeatureLayerItem2>().Select(x => x.BasicFeatureLayer));
            // With no candidate layers the method returns here, but the finally block still
            // commits statistics and raises IdentifyCompleted with a null result.
            if (layers is null || !layers.Any()) return;
            StatisticsManager.BeginSetElapsedTimeValue(Name, StatisticsPropertyType.IdentifyTime);
            await QueuedTask.Run(() => {
                // The selection is read once on the MCT and used both to skip layers without
                // selected features and to filter object IDs.
                var selection = inSelection ? map.GetSelection() : null;
                var found = new Dictionary<BasicFeatureLayer, List<long>>();
                var result = new List<IFeatureRecord>();
                // In Topmost mode the loop stops after the first layer in list order that yields
                // any hit.
                var topmost = identifyType == IdentifyType.Topmost;
                foreach (var layer in layers) {
                    var tocItem = MakeTocItem(layer);
                    // Layer kinds that MakeTocItem cannot wrap are skipped, so they never
                    // contribute results or flashes.
                    if (tocItem is null) continue;
                    if (inSelection && !selection.Contains(layer)) continue;

                    var oids = new List<long>();
                    // A layer with an unknown spatial reference gets the envelope as built in the
                    // map's reference; otherwise the envelope is projected into the layer's own
                    // reference.
                    var spatialReference = layer.GetSpatialReference();
                    var filter = new SpatialQueryFilter {
                        FilterGeometry = spatialReference.IsUnknown ? envelope : envelope.ProjectTo(spatialReference),
                        SpatialRelationship = SpatialRelationship.Intersects
                    };
                    // Passing the view's time and range makes the search honour the same time and
                    // range filtering the view shows.
                    using (var cursor = layer.Search(filter, mapView.Time, mapView.Range, null)) {
                        if (cursor is null) continue;
                        // Errors while reading the cursor are swallowed; object IDs read before
                        // the error are kept and used.
                        try {
                            while (cursor.MoveNext()) {
                                oids.Add(cursor.Current.GetObjectID());
                            }
                        } catch {
                        }
                    }

                    if (oids.Count is 0) continue;
                    if (inSelection) {
                        // Keeps only IDs also selected in this layer; Intersect also drops
                        // duplicate IDs.
                        oids = oids.Intersect(selection[layer]).ToList();
                    }

                    if (oids.Count is 0) continue;
                    // Looks up earlier records from the same TOC item. For example, if oid 7 on
                    // layer A was found before and now 7 and 9 are hit, the old record for 7 is
                    // reused and a new FeatureLayerGeometry is made for 9.
                    var oldLayerObjects = _objects.Where(x => x is RelatedItem item && tocItem.Equals(item.Source));
                    result.AddRange(oids.Select(oid => oldLayerObjects.FirstOrDefault(x => x.ObjectId == oid) ?? new FeatureLayerGeometry(tocItem, oid)));
                    // Layer keys are unique here because each layer is visited once per pass.
                    found.Add(layer, oids);
                    if (topmost) break;
                }

                // features stays null when nothing was hit, which suppresses the flash in the
                // finally block.
                if (found.Count > 0) features = found;
                identifyResult = result;
                StatisticsManager.SetValue(Name, StatisticsPropertyType.IdentifyCount, identifyResult.Count);
            }, TaskCreationOptions.None);
            // Appended only after the MCT work succeeds, so later identifies in the same session
            // can reuse these records.
            _objects.AddRange(identifyResult);
        } finally {
            StatisticsManager.EndSetElapsedTimeValue(Name, StatisticsPropertyType.IdentifyTime);
            StatisticsManager.CommitProperties(Name);
            // All hit features in every layer are flashed together as one selection set.
            if (features is not null) {
                var set = SelectionSet.FromDictionary(features);
                mapView.FlashFeature(set);
            }
            OnIdentifyCompleted(identifyResult, isNew);
        }
    }

    #region Symbols

    /// <summary>
    /// Converts both client points to map points on the MCT and builds an envelope in the map's
    /// spatial reference from them.
    /// </summary>
    private static async Task<Envelope> GetEnvelope(Point lowerLeft, Point upperRight, MapView mapView, SpatialReference spatialReference) {
        var p1 = await QueuedTask.Run(() => mapView.ClientToMap(lowerLeft));
        var p2 = await QueuedTask.Run(() => mapView.ClientToMap(upperRight));
        var env = EnvelopeBuilderEx.CreateEnvelope(p1, p2, spatialReference);
        return env;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Every type except Selected and Custom starts from the map's flattened layer list and keeps
    /// connected feature layers. Topmost and Visible also require visibility in the view, and
    /// Selectable requires IsSelectable. Custom returns the caller's layers as given, and an
    /// unknown value throws inside Identify's try, so completion is still raised.
    /// </summary>
    private static IEnumerable<BasicFeatureLayer> GetLayers(MapView mapView, IdentifyType identifyType, IEnumerable<BasicFeatureLayer> layers) {
        switch (identifyType) {
            case IdentifyType.Topmost:
                return mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().Where(x => x.ConnectionStatus is ConnectionStatus.Connected)
                    .Where(x => x.IsVisibleInView(mapView));
            case IdentifyType.All:
                return mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().Where(x => x.ConnectionStatus is ConnectionStatus.Connected);
            case IdentifyType.Visible:
                return mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().Where(x => x.ConnectionStatus is ConnectionStatus.Connected)
                    .Where(x => x.IsVisibleInView(mapView));
            case IdentifyType.Selectable:
                return mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().Where(x => x.ConnectionStatus is ConnectionStatus.Connected).
                    Where(x => x.IsSelectable);
            case IdentifyType.Selected:
                return mapView.GetSelectedLayers().OfType<BasicFeatureLayer>().Where(x => x.ConnectionStatus is ConnectionStatus.Connected);
            case IdentifyType.Custom:
                return layers;
            default:
                throw new ArgumentOutOfRangeException(nameof(identifyType), $"Unknown identifyType type: {identifyType}");
        }
    }

    /// <summary>
    /// Returns null for any other BasicFeatureLayer kind; callers treat null as a layer to skip.
    /// </summary>
    public static BasicFeatureLayerItem2 MakeTocItem(BasicFeatureLayer basicFeatureLayer) {
        return basicFeatureLayer switch {
            FeatureLayer x => x.MakeTocItem(),
            AnnotationLayer x => x.MakeTocItem(),
            DimensionLayer x => x.MakeTocItem(),
            _ => null
        };
    }
    
    public static StandaloneTableItem2 MakeTocItem(StandaloneTable standaloneTable) {
        return standaloneTable.MakeTocItem();
    }
    
    /// <summary>
    /// Same dispatch as the layer overload, extended to standalone tables; other display tables
    /// yield null.
    /// </summary>
    public static MapMemberItem2 MakeTocItem(IDisplayTable displayTable) {
        return displayTable switch {
            FeatureLayer x => x.MakeTocItem(),
            AnnotationLayer x => x.MakeTocItem(),
            DimensionLayer x => x.MakeTocItem(),
            StandaloneTable x => x.MakeTocItem(),
            _ => null
        };
    }
    
    /// <summary>
    /// True only when the table's datastore is a Geodatabase; a null table, a missing datastore or
    /// any exception gives false. The datastore is disposed once the check is done.
    /// </summary>
    internal static bool SupportsAttachments(IDisplayTable displayTable) {
        if (displayTable is null) return false;
        try {
            var table = displayTable.GetTable();
            using var datastore = table?.GetDatastore();
            return datastore is Geodatabase;
        } catch {
            return false;
        }
    }

    #endregion

    #region Event Raisers

    private void OnIdentifying() {
        Identifying?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// identifyResult may be null when the identify found no layers or failed.
    /// </summary>
    private void OnIdentifyCompleted(IReadOnlyList<IFeatureRecord> identifyResult, bool isNew) {
        IdentifyCompleted?.Invoke(this, new ItemsChangedEventArgs2(identifyResult, isNew));
    }

    #endregion

    #region Custom

    /// <summary>
    /// Adds a specific TOC item to the current map.
    /// </summary>
    /// <param name="tocItem">TOC item to be added to the map</param>
    public Task<MapMemberItem2> AddToMapAsync(ITableItem tocItem) {
        var opt = new { tocItem };
        // Runs on the MCT against the active map view; it returns null when there is no view, when
        // layer creation yields null, or when the item is neither a feature class nor a table.
        return QueuedTask.Run<MapMemberItem2>(() => {
            var map = MapView.Active;
            if (map is null) return null;
            switch (opt.tocItem) {
                case FeatureClassItem layer: {
                    var createParam = new FeatureLayerCreationParams(layer.FeatureClass);
                    var tocLayer = LayerFactory.Instance.CreateLayer<FeatureLayer>(createParam, map.Map);
                    if (tocLayer is null) return null;
                    return MakeTocItem(tocLayer);
                }
                case TableItem table: {
                    // Tables are added by their data path rather than from the table object
                    // itself.
                    var createParam = table.Table.GetPath();
                    var tocLayer = StandaloneTableFactory.Instance.CreateStandaloneTable(createParam, map.Map);
                    if (tocLayer is null) return null;
                    return MakeTocItem(tocLayer);
                }
            }

            return null;
        }, TaskCreationOptions.None);
    }

    /// <summary>
    /// Flashes the specified object(s).
    /// </summary>
    public void Flash(IFeatureRecord[] objects) {
        var mapView = MapView.Active;
        if (mapView is null) return;
        // Only FeatureLayerGeometry records can be flashed; other record kinds are ignored, and an
        // empty grouping returns without flashing.
        var dictionary = GetFeatures(objects);
        if (dictionary is null || dictionary.Keys.Count is 0) return;
        var set = SelectionSet.FromDictionary(dictionary);
        mapView.FlashFeature(set);
    }

    /// <summary>
    /// Flashes the geometry of the specified value.
    /// </summary>
    public async Task Flash(CoordinateValue attr) {
        var mapView = MapView.Active;
        if (mapView is null) return;
        Geometry flashGeom = null;
        CIMSymbol symbol = null;
        try {
            // The value's type picks the geometry and a red symbol, and each symbol is built once
            // on the MCT and cached in its field. Any other value type leaves both null, so after
            // committing statistics nothing is drawn.
            switch (attr.Value) {
                case PointInfoList points:
                    flashGeom = points.Geometry;
                    symbol = _pointSymbol ??= await QueuedTask.Run(() => SymbolFactory.Instance.ConstructPointSymbol(ColorFactory.Instance.RedRGB), TaskCreationOptions.None);
                    StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.FlashPoint);
                    break;
                case PolylineInfoList polylines:
                    flashGeom = polylines.Geometry;
                    symbol = _polylineSymbol ??= await QueuedTask.Run(() => SymbolFactory.Instance.ConstructLineSymbol(ColorFactory.Instance.RedRGB, 2.0), TaskCreationOptions.None);
                    StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.FlashPolylinePart);
                    break;
                case PolygonEntryList polygons:
                    flashGeom = polygons.Geometry;
                    // The polygon symbol has a transparent fill and a 2-point red outline, so only
                    // the boundary is drawn.
                    symbol = _polygonSymbol ??= await QueuedTask.Run(() => SymbolFactory.Instance.ConstructPolygonSymbol(
                        SymbolFactory.Instance.ConstructSolidFill(ColorFactory.Instance.CreateColor(System.Windows.Media.Colors.Transparent)),
                        SymbolFactory.Instance.ConstructStroke(ColorFactory.Instance.RedRGB, 2.0)), TaskCreationOptions.None);
                    StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.FlashPolygonPart);
                    break;
            }
        } finally {
            // Statistics are committed even if building a symbol throws.
            StatisticsManager.CommitProperties(Name);
        }

        if (flashGeom is null || symbol is null) return;
        var symbolRef = new CIMSymbolReference();
        symbolRef.Symbol = symbol;
        // The overlay is removed when disp is disposed at the end of the method, after the delay,
        // so the shape stays on screen for about half a second.
        using var disp = await mapView.AddOverlayAsync(flashGeom, symbolRef, -1d);
        await Task.Delay(500);
    }
    
    /// <summary>
    /// Zooms the map to the specified objects.
    /// </summary>
    public Task<bool> ZoomToAsync(IFeatureRecord[] objects) {
        var mapView = MapView.Active;
        // Returns true without zooming when there is no active view or no flashable record, so
        // true does not prove the view moved.
        if (mapView is null) return Task.FromResult(true);
        var dictionary = GetFeatures(objects);
        if (dictionary is null || dictionary.Keys.Count is 0) return Task.FromResult(true);
        var set = SelectionSet.FromDictionary(dictionary);
        return mapView.ZoomToAsync(set);
    }

    /// <summary>
    /// Zooms the active map view to its full extent.
    /// </summary>
    public Task<bool> ZoomToFullExtentAsync() {
        var mapView = MapView.Active;
        // As with the other navigation helpers, a missing view yields true rather than false.
        return mapView is null ? Task.FromResult(true) : mapView.ZoomToFullExtentAsync();
    }
    
    /// <summary>
    /// Pans the map to the specified object array.
    /// </summary>
    public Task<bool> PanToAsync(IFeatureRecord[] objects) {
        var mapView = MapView.Active;
        // Same grouping and early-true rules as ZoomToAsync, but the view pans instead of changing
        // scale.
        if (mapView is null) return Task.FromResult(true);
        var dictionary = GetFeatures(objects);
        if (dictionary is null || dictionary.Keys.Count is 0) return Task.FromResult(true);
        var set = SelectionSet.FromDictionary(dictionary);
        return mapView.PanToAsync(set);
    }

    /// <summary>
    /// Adds the specified objects to the current selection.
    /// </summary>
    public Task SelectAsync(IFeatureRecord[] objects) {
        return SelectInternal(objects, SelectionCombinationMethod.Add);
    }

    /// <summary>
    /// Removes the specified objects from the current selection.
    /// </summary>
    public Task UnselectAsync(IFeatureRecord[] objects) {
        return SelectInternal(objects, SelectionCombinationMethod.Subtract);
    }

    /// <summary>
    /// Groups records by display table through GetRows and applies one object-ID selection per
    /// table on the MCT, combined with the current selection by the given method. Non-selectable
    /// tables are skipped and no records means an already completed task.
    /// </summary>
    private static Task SelectInternal(IFeatureRecord[] objects, SelectionCombinationMethod method) {
        var opt = new { rows = GetRows(objects), method };
        if (opt.rows is null || opt.rows.Any() is false) return Task.CompletedTask;
        return QueuedTask.Run(() => {
            foreach (var oidGrouping in opt.rows) {
                var layer = oidGrouping.Key;
                if (!layer.IsSelectable) continue;
                var filter = new QueryFilter {  ObjectIDs = oidGrouping.Value };
                layer.Select(filter, opt.method);
            }
        }, TaskCreationOptions.None);
    }

    /// <summary>
    /// Creates a bookmark from the specified object collection.
    /// </summary>
    /// <param name="name">The name of the new bookmark.</param>
    /// <param name="objects">Objects used as extent</param>
    public Task CreateBookmarkAsync(string name, IFeatureRecord[] objects) {
        var mapView = MapView.Active;
        if (mapView is null) return Task.CompletedTask;
        if (objects is null) return Task.CompletedTask;
        // Only FeatureLayerGeometry records supply extents, and empty extents are dropped; with
        // none left no bookmark is created.
        var featureIdentifyObjects = objects.OfType<FeatureLayerGeometry>().ToArray();
        if (!featureIdentifyObjects.Any()) return Task.CompletedTask;
        return QueuedTask.Run(() => {
            var envelopes = featureIdentifyObjects.Select(x => x.GetFeatureExtent())
                .Where(x => !x.IsEmpty).ToArray();

            if (envelopes.Any() is false) return;
            var map = mapView.Map;
            var searchResult = map.GetBookmarks().Select(x => x.Name).ToList();
            // Finds a unique name. For example, if "Parcels" already exists the loop tries
            // "Parcels _1", then "Parcels _2", and stops at the first name not in the list.
            if (searchResult.Any()) {
                var name1 = $"{name} _";
                var i = 1;
                while (searchResult.Contains(name)) {
                    name = $"{name1}{i++}";
                }
            }

            // The bookmark covers the union of all extents, so it frames every given feature.
            var envelope = envelopes.First();
            foreach (var env in envelopes.Skip(1)) {
                envelope = envelope.Union(env);
            }
            
            var bkm = new CIMBookmark();
            bkm.Name = name;
            // The thumbnail is a pack URI naming the calling assembly's file name, taken after the
            // last slash or backslash of its location, and an embedded image inside it.
            bkm.Thumbnail = $@"pack://application:,,,/{Assembly.GetCallingAssembly().Location.Substring(Assembly.GetCallingAssembly().Location.LastIndexOfAny(@"\/".ToCharArray()) + 1)};component/Images/BookmarkIcon48.png";
            bkm.Location = envelope;
            map.AddBookmark(bkm);
        }, TaskCreationOptions.None);
    }

    /// <summary>
    /// Deletes the specified objects from their editable tables.
    /// </summary>
    public Task<bool> TryToDeleteAsync(IFeatureRecord[] objects) {
        // Groups records by table and keeps only editable ones, then deletes them all in one
        // EditOperation named "Delete" so they form a single undo step. It returns false without
        // editing when nothing qualifies, and otherwise the operation's own result.
        var rows = GetRows(objects);
        if (rows is null || rows.Count is 0) return Task.FromResult(false);
        var dictionary = rows.Where(x => x.Key.IsEditable).ToDictionary(x => (MapMember) x.Key, x => x.Value);
        if (dictionary.Count is 0) return Task.FromResult(false);
        var editOperation = new EditOperation();
        editOperation.Name = "Delete";
        var set = SelectionSet.FromDictionary(dictionary);
        editOperation.Delete(set);
        return editOperation.ExecuteAsync();
    }

    /// <summary>
    /// Groups object IDs of FeatureLayerGeometry records by layer, keeping duplicates. It returns
    /// null for null or empty input or when there are no such records, and an empty dictionary when
    /// every record lacks a layer, which is why callers check both.
    /// </summary>
    private static Dictionary<BasicFeatureLayer, IList<long>> GetFeatures(IFeatureRecord[] objects) {
        if (objects is null || objects.Length is 0) return null;
        var items = objects.OfType<FeatureLayerGeometry>();
        if (!items.Any()) return null;
        var dictionary = new Dictionary<BasicFeatureLayer, IList<long>>();
        foreach (var item in items) {
            var layer = item.FeatureLayer;
            if (layer is null) continue;
            if (!dictionary.ContainsKey(layer)) {
                dictionary.Add(layer, new List<long>());
            }
            dictionary[layer].Add(item.ObjectId);
        }

        return dictionary;
    }

    /// <summary>
    /// Same grouping as GetFeatures but over RelatedItem records keyed by display table, so
    /// standalone-table rows are included.
    /// </summary>
    private static IReadOnlyDictionary<IDisplayTable, List<long>> GetRows(IFeatureRecord[] objects) {
        if (objects is null || objects.Length is 0) return null;
        var items = objects.OfType<RelatedItem>();
        if (!items.Any()) return null;
        var dictionary = new Dictionary<IDisplayTable, List<long>>();
        foreach (var item in items) {
            var table = item.DisplayTable;
            if (table is null) continue;
            if (!dictionary.ContainsKey(table)) {
                dictionary.Add(table, new List<long>());
            }
            dictionary[table].Add(item.ObjectId);
        }

        return dictionary;
    }

    /// <summary>
    /// Removes a specific <see cref="IFeatureRecord"/> from current list
    /// </summary>
    public void Remove(params IFeatureRecord[] objects) {
        // Each call to List.Remove drops only the first matching entry; records not in the list
        // are ignored, and the stored envelopes are left untouched.
        if (objects is null) return;
        foreach (var o in objects) {
            _objects.Remove(o);
        }
    }

    /// <summary>
    /// Removes all <see cref="IFeatureRecord"/> from current list
    /// </summary>
    public void Clear() {
        // Clears the same state as an identify with isNew set.
        _envelops.Clear();
        _objects.Clear();
    }
    
    [CustomizableProperty(typeof(LayoutDirection), 1)]
    public LayoutDirection LayoutDirection { get; set; }

    [CustomizableProperty(true)]
    public bool HideLocation { get; set; }

    [CustomizableProperty(true)]
    public bool UseDisplayExpression { get; set; }

    [CustomizableProperty(false)]
    public bool SortAscending { get; set; }

    #endregion

    #region Static

    /// <summary>
    /// Available when the framework has a plug-in registered under ToolID.
    /// </summary>
    public static bool IsAvailable() => FrameworkApplication.GetPlugInWrapper(ToolID) is not null;

    public static bool IsActive() => string.Equals(FrameworkApplication.CurrentTool, ToolID);

    public static void Activate() {
        // The tool switch is started but not awaited, so it may not be complete when this returns.
        FrameworkApplication.SetCurrentToolAsync(ToolID);
    }

    // Leaves Identify Pro when it is the current tool
    public void Deactivate() {
        if (IsActive()) FrameworkApplication.SetCurrentToolAsync(null);
    }

    #endregion

    #region IComponent

    /// <summary>
    /// Always throws; items must be fetched through GetItemsAsync.
    /// </summary>
    public IFeatureItem[] Items => throw new NotSupportedException();

    /// <summary>
    /// Lists only the map's top-level layers. Composite layers become single items, feature layers
    /// go through MakeTocItem, and any null result is dropped. With no active view the array is
    /// empty.
    /// </summary>
    public Task<IFeatureItem[]> GetItemsAsync() {
        return QueuedTask.Run<IFeatureItem[]>(() => {
            var mapView = MapView.Active;
            if (mapView is null) return Array.Empty<ITableItem>();
            return mapView.Map.Layers.Select<Layer, IFeatureItem>(x => {
                return x switch {
                    BasicFeatureLayer layer => MakeTocItem(layer),
                    CompositeLayer compositeLayer => compositeLayer.MakeTocItem(),
                    _ => null
                };
            }).Where(x => x is not null).ToArray();
        }, TaskCreationOptions.None);
    }

    #endregion
}
