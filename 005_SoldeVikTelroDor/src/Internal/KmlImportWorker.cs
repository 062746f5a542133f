/*
 * Reads a KML file and writes its placemarks as features into layers of the active map, grouped
 * under a new group layer when the settings ask for it. ImportAsync counts the leaf features,
 * walks the container tree recursively, and turns each placemark geometry into one or more
 * FeatureRecords projected to WGS84 and filtered against an optional frame envelope. Records go
 * into KmlLayerImporter instances that are cached per geometry type and layer name in _layers.
 * Symbols are built from the placemark's inline style and shared style, and cached per layer.
 * Style selectors collected from every Document seen so far are kept in _styles for styleUrl
 * lookups.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Imports the features of a KML document into feature layers of the active map.
    /// </summary>
    internal sealed class KmlImportWorker : IDisposable
    {
        /// <summary>
        /// Import settings; DataFrame is overwritten in ImportAsync with its WGS84 projection, so
        /// the options object is changed by the import.
        /// </summary>
        private readonly KmlImportOptions _options;
        private readonly IKmlSource _source;
        private readonly PushpinMarkerFactory _markerFactory;
        /// <summary>
        /// Style selectors gathered from the root Document and every nested Document visited so
        /// far; later placemarks resolve "#id" style URLs against this list.
        /// </summary>
        private readonly List<StyleSelector> _styles;
        /// <summary>
        /// Layer importers created so far, reused by FindOrCreateLayerAsync and made visible by
        /// ShowLayers at the end.
        /// </summary>
        private readonly List<KmlLayerImporter> _layers;
        /// <summary>
        /// Output field name of the first common attribute whose Kind is Name, or null when no such
        /// attribute is configured.
        /// </summary>
        private readonly string _nameField;
        /// <summary>
        /// Counts rows written successfully, one per FeatureRecord, so one placemark can add
        /// several.
        /// </summary>
        private int _importedCount;
        private bool _disposed;
        /// <summary>
        /// Target spatial reference for every imported geometry and for the frame envelope, so
        /// intersect and disjoint tests compare like with like.
        /// </summary>
        private readonly SpatialReference _spatialReference = SpatialReferences.WGS84;

        public KmlImportWorker(KmlImportOptions options)
        {
            _options = options;
            _importedCount = 0;
            // Opens the input source first, since the marker factory below needs its FileName as
            // the base for resolving icon references.
            _source = KmlSourceFactory.Open(_options.InputFileName, true);
            _styles = new List<StyleSelector>();
            _markerFactory = new PushpinMarkerFactory(_source.FileName);
            _layers = new List<KmlLayerImporter>();

            IReadOnlyList<KmlFieldSpec> fields = _options.CommonAttributes;
            KmlFieldSpec nameSpec = fields.FirstOrDefault(e => e.Kind == KmlField.Name);
            _nameField = nameSpec?.FieldName;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clears the caches and disposes the source once; the _disposed flag makes further calls
        /// return at once.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _styles.Clear();
                _layers.Clear();
                _source?.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// Runs the whole import and returns the leaf feature total together with the number of
        /// rows written; any exception is logged and rethrown unchanged.
        /// </summary>
        public async Task<TransferSegment> ImportAsync(ICancelTracker cancelTracker)
        {
            try
            {
                if (cancelTracker != null)
                    cancelTracker.SetMessage(Tools.Properties.Resources.KmlImportReading);

                // Projects the frame envelope into WGS84 once, before any record is built, because
                // the per-geometry frame tests use the projected geometries.
                if (_options.DataFrame != null)
                    _options.DataFrame = (Envelope)GeometryEngine.Instance.Project(_options.DataFrame, _spatialReference);

                // Reads the raw text only to reject an empty file with InvalidDataException before
                // the KML parser is opened.
                string content = File.ReadAllText(_source.KmlPath);
                if (string.IsNullOrEmpty(content))
                    throw new InvalidDataException();

                IKmlDocument document = KmlDatasetFactory.Instance.Open(_source.KmlPath, false);

                if (cancelTracker.IsCancellationRequested)
                    throw new OperationCanceledException();

                // Total counts only leaf features, so the progress range matches the Step calls,
                // which fire only for placemarks and ground overlays.
                int total = CountFeatures(document.Features);
                if (cancelTracker != null)
                {
                    cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.KmlImportProgress, 1, total));
                    // Sets the progress range from 0 to total, advancing by 1 per leaf feature.
                    cancelTracker.InitCancelTracker(0L, total, 1L);
                    if (cancelTracker.IsCancellationRequested)
                        throw new OperationCanceledException();
                }

                MapView mapView = MapView.Active;
                Map map = mapView?.Map;

                // A null group layer means nothing is added to a group: CreateGroupAsync then
                // returns null for every nested container as well.
                GroupLayer groupLayer;
                // Creates the top group at index 0 of the map and names it after the output
                // dataset basename; this happens only when the setting is on and a map view is
                // active.
                if (XtSingleton<BehaviorSettings>.Instance.AddOutputToMap && map != null)
                    groupLayer = await QueuedTask.Run(() => LayerFactory.Instance.CreateGroupLayer(map, 0, _options.OutputDatasetBasename));
                else
                    groupLayer = null;

                IKmlContainer root = document.Content;
                // Styles declared on the root Document are registered before the walk, so
                // placemarks anywhere in the tree can reference them.
                if (root is Document kmlDocument)
                {
                    List<StyleSelector> styles = kmlDocument.Fields;
                    if (styles != null)
                        _styles.AddRange(styles);
                }

                await ImportFeaturesAsync(root?.Features, groupLayer, cancelTracker);

                // Saves the group as a layer file only when a group was created and an output path
                // is set.
                if (groupLayer != null && !string.IsNullOrWhiteSpace(_options.OutputLayer))
                    await groupLayer.SaveAsLayerFileAsync(_options.OutputLayer, null, GPExecuteToolFlags.None);

                // Layer visibility is changed on the queued task thread, as ArcGIS Pro requires
                // for layer edits.
                await QueuedTask.Run(ShowLayers);

                var result = new TransferSegment();
                // FeatureCount is the leaf count from CountFeatures, while ImportedCount counts
                // written rows, so the two numbers can differ in either direction.
                result.FeatureCount = total;
                result.ImportedCount = _importedCount;
                return result;
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Walks features depth first. Documents and folders recurse into a child group, placemarks
        /// are imported, and ground overlays only advance progress. Any other feature type is
        /// passed over without a step.
        /// </summary>
        private async Task ImportFeaturesAsync(IEnumerable<KmlFeature> features, ILayerContainerEdit container, ICancelTracker cancelTracker)
        {
            if (features == null)
                return;

            foreach (KmlFeature feature in features)
            {
                if (cancelTracker.IsCancellationRequested)
                    throw new OperationCanceledException();

                // Refreshes the message only when Position is a multiple of 20 (0, 20, 40, ...) to
                // limit UI updates; the text shows the current position and the maximum.
                if (cancelTracker.Position % 20 == 0)
                    cancelTracker.SetMessage(string.Format(Tools.Properties.Resources.KmlImportProgress, cancelTracker.Position, cancelTracker.MaxRange));

                if (feature is Document document)
                {
                    // Nested Document styles are appended to the shared list, so they stay visible
                    // to every placemark processed after this point, including those outside this
                    // Document.
                    List<StyleSelector> styles = document.Fields;
                    if (styles != null)
                        _styles.AddRange(styles);

                    ILayerContainerEdit group = await CreateGroupAsync(container, document.Name);
                    await ImportFeaturesAsync(document.Children, group, cancelTracker);
                }
                else if (feature is KmlFolder folder)
                {
                    ILayerContainerEdit group = await CreateGroupAsync(container, folder.Name);
                    await ImportFeaturesAsync(folder.Children, group, cancelTracker);
                }
                else if (feature is KmlPlacemark placemark)
                {
                    await ImportPlacemarkAsync(placemark, container, cancelTracker);
                    // Progress advances after the placemark, whether or not it produced any rows.
                    cancelTracker.Step();
                }
                else if (feature is GroundOverlay)
                {
                    cancelTracker.Step();
                }
            }
        }

        /// <summary>
        /// Returns the container that children of a Document or folder should use: null stays null,
        /// and without SplitByFolders the same container is returned, so the hierarchy is
        /// flattened.
        /// </summary>
        private async Task<ILayerContainerEdit> CreateGroupAsync(ILayerContainerEdit container, string groupName)
        {
            if (container == null)
                return null;

            ILayerContainerEdit result = container;
            if (_options.SplitByFolders)
            {
                result = await QueuedTask.Run(() =>
                {
                    // Appends the new group after the container's existing layers; it is created
                    // unnamed and then renamed to the KML container name.
                    GroupLayer groupLayer = LayerFactory.Instance.CreateGroupLayer(container, container.Layers.Count, "");
                    groupLayer.SetName(groupName);
                    return groupLayer;
                });
            }

            return result;
        }

        /// <summary>
        /// Converts one placemark into rows: each non-null record is written to the layer for its
        /// geometry type (and parent name when splitting), with symbol and label keys stored as
        /// render values.
        /// </summary>
        private async Task ImportPlacemarkAsync(KmlPlacemark placemark, ILayerContainerEdit container, ICancelTracker cancelTracker)
        {
            // Placemarks without geometry are skipped, and so are hidden ones when only visible
            // placemarks are requested; neither case touches the imported count.
            if (placemark.Geometry == null)
                return;
            if (_options.ImportVisiblePlacemarksOnly && !placemark.IsVisible)
                return;

            List<FeatureRecord> records = GetGeometry(placemark.Geometry);
            if (records == null || records.Count == 0)
                return;

            // Only the placemark's first own style selector is used. It becomes the primary style,
            // which takes precedence over the style reached through StyleUrl.
            Style inlineStyle = placemark.Fields != null && placemark.Fields.Count > 0 ? ResolveStyle(placemark.Fields[0]) : null;
            Style sharedStyle = !string.IsNullOrEmpty(placemark.StyleUrl) ? ResolveStyleUrl(_styles, placemark.StyleUrl) : null;
            // When splitting by folders, layers are keyed by the parent container's name as well
            // as the geometry type; otherwise the name is null and there is one layer per geometry
            // type.
            string layerName = _options.SplitByFolders ? placemark.Parent.Name : null;

            // Null records come from geometries that failed conversion or fell outside the frame,
            // and are dropped here.
            foreach (FeatureRecord record in records.Where(r => r != null && r.Geometry != null))
            {
                Geometry geometry = record.Geometry;
                KmlLayerImporter layer = await FindOrCreateLayerAsync(geometry.GeometryType, layerName, container, cancelTracker);

                try
                {
                    // Simplifies the geometry for feature storage before attributes and symbols
                    // are built from it.
                    geometry = GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
                    Dictionary<KmlFieldSpec, object> attributes = AttributeValueBuilder.BuildValueMap(placemark, record, layer.Attributes);

                    // The symbol cache is per layer (PrimaryFeatures2), so equal styles reuse one
                    // SymbolItem inside a layer but not across layers.
                    SymbolItem symbol = await GetSymbolAsync(inlineStyle, sharedStyle, geometry, layer.PrimaryFeatures2);
                    // The symbol caption becomes the render value, or an empty string when no
                    // style applies, so unstyled rows share one empty key.
                    string symbolKey = symbol?.Caption ?? string.Empty;

                    SymbolItem labelSymbol = await GetLabelSymbolAsync(inlineStyle, sharedStyle, layer.SecondaryFeatures);
                    string labelKey = labelSymbol?.Caption ?? string.Empty;

                    var renderValues = new Dictionary<RenderMode, object>();
                    renderValues.Add(RenderMode.Symbol, symbolKey);
                    renderValues.Add(RenderMode.Labeling, labelKey);

                    await layer.WriteRowAsync(geometry, attributes, renderValues);
                    await layer.ApplySymbolAsync(symbolKey, symbol);
                    // Label symbols are applied only to point layers; other geometries still store
                    // the label key in their render values.
                    if (geometry is MapPoint)
                        await layer.ApplyLabelAsync(labelKey, labelSymbol);

                    _importedCount++;
                }
                catch (Exception ex)
                {
                    SingletonHolder0275.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Builds the key from the current cache size, before the new item is added: with 3 cached
        /// symbols the new key is "3". Keys are therefore unique within one cache list.
        /// </summary>
        private static string CreateSymbolKey(Style primaryStyle, Style secondaryStyle, List<SymbolItem> symbols)
        {
            int index = symbols.Count;
            return index.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Merges primary and secondary styles for the geometry kind, returns a cached SymbolItem
        /// with an equal style, or builds, caches and returns a new one. Geometry types other than
        /// point, polyline and polygon give null.
        /// </summary>
        private async Task<SymbolItem> GetSymbolAsync(Style primaryStyle, Style secondaryStyle, Geometry geometry, List<SymbolItem> symbols)
        {
            if (primaryStyle == null && secondaryStyle == null)
                return null;

            if (geometry is MapPoint)
            {
                KmlIconStyle primaryIcon = primaryStyle?.IconStyle;
                KmlIconStyle secondaryIcon = secondaryStyle?.IconStyle;
                KmlIconStyle iconStyle = null;
                if (primaryIcon != null)
                {
                    // A primary sub-style that is still at default values takes the secondary
                    // one's values through CopyFrom. This changes the primary style object itself,
                    // and that object is then used both for lookup and for the new item.
                    if (primaryIcon.IsDefault() && secondaryIcon != null)
                        primaryIcon.CopyFrom(secondaryIcon);
                    iconStyle = primaryIcon;
                }
                else if (secondaryIcon != null)
                {
                    iconStyle = secondaryIcon;
                }

                if (iconStyle == null)
                    return null;

                // Linear search compares the resolved icon style with each cached owner style
                // through Equals; the first match is returned.
                foreach (SymbolItem item in symbols)
                {
                    if (item.Owner.IconStyle != null && item.Owner.IconStyle.Equals(iconStyle))
                        return item;
                }

                // Point symbols are built asynchronously as picture markers, with the marker
                // factory supplying the icon image relative to the source file.
                var pointSymbol = await CimSymbolBuilder.CreatePictureMarkerAsync(iconStyle, _markerFactory);
                string pointKey = CreateSymbolKey(null, null, symbols);
                var pointStyle = new Style();
                pointStyle.IconStyle = iconStyle;
                var pointItem = new SymbolItem(pointSymbol, pointKey, pointStyle);
                symbols.Add(pointItem);
                return pointItem;
            }

            // Line styling follows the same precedence: primary wins, a default primary is filled
            // from the secondary, and otherwise the secondary is used alone.
            if (geometry is Polyline)
            {
                KmlLineStyle primaryLine = primaryStyle?.LineStyle;
                KmlLineStyle secondaryLine = secondaryStyle?.LineStyle;
                KmlLineStyle lineStyle = null;
                if (primaryLine != null)
                {
                    if (primaryLine.IsDefault() && secondaryLine != null)
                        primaryLine.CopyFrom(secondaryLine);
                    lineStyle = primaryLine;
                }
                else if (secondaryLine != null)
                {
                    lineStyle = secondaryLine;
                }

                if (lineStyle == null)
                    return null;

                foreach (SymbolItem item in symbols)
                {
                    if (item.Owner.LineStyle != null && item.Owner.LineStyle.Equals(lineStyle))
                        return item;
                }

                var lineSymbol = CimSymbolBuilder.CreateSolidStroke(lineStyle);
                string lineKey = CreateSymbolKey(primaryStyle, secondaryStyle, symbols);
                var style = new Style();
                style.LineStyle = lineStyle;
                var lineItem = new SymbolItem(lineSymbol, lineKey, style);
                symbols.Add(lineItem);
                return lineItem;
            }

            // Polygons combine a fill style and an outline line style. Each is resolved on its
            // own, and a symbol is built if either one exists.
            if (geometry is Polygon)
            {
                PolyStyle primaryFill = primaryStyle?.PolyStyle;
                PolyStyle secondaryFill = secondaryStyle?.PolyStyle;
                PolyStyle polyStyle = null;
                if (primaryFill != null)
                {
                    if (primaryFill.IsDefault() && secondaryFill != null)
                        primaryFill.MergeFrom(secondaryFill);
                    polyStyle = primaryFill;
                }
                else if (secondaryFill != null)
                {
                    polyStyle = secondaryFill;
                }

                KmlLineStyle primaryOutline = primaryStyle?.LineStyle;
                KmlLineStyle secondaryOutline = secondaryStyle?.LineStyle;
                KmlLineStyle outlineStyle = null;
                if (primaryOutline != null)
                {
                    if (primaryOutline.IsDefault() && secondaryOutline != null)
                        primaryOutline.CopyFrom(secondaryOutline);
                    outlineStyle = primaryOutline;
                }
                else if (secondaryOutline != null)
                {
                    outlineStyle = secondaryOutline;
                }

                if (polyStyle == null && outlineStyle == null)
                    return null;

                foreach (SymbolItem item in symbols)
                {
                    if (item.Owner.LineStyle != null && item.Owner.LineStyle.Equals(outlineStyle)
                        && item.Owner.PolyStyle != null && item.Owner.PolyStyle.Equals(polyStyle))
                        return item;
                }

                // The fill layer symbol takes both the fill and the outline style; either can be
                // null here, provided not both are.
                var polygonSymbol = CimSymbolBuilder.CreateFillLayer(polyStyle, outlineStyle);
                string polygonKey = CreateSymbolKey(primaryStyle, secondaryStyle, symbols);
                var style = new Style();
                style.LineStyle = outlineStyle;
                style.PolyStyle = polyStyle;
                var polygonItem = new SymbolItem(polygonSymbol, polygonKey, style);
                symbols.Add(polygonItem);
                return polygonItem;
            }

            return null;
        }

        /// <summary>
        /// Resolves the label style with the same primary-over-secondary rule and a per-layer
        /// cache. Any failure is logged and results in null, so a row is then written without a
        /// label symbol.
        /// </summary>
        private static async Task<SymbolItem> GetLabelSymbolAsync(Style primaryStyle, Style secondaryStyle, List<SymbolItem> symbols)
        {
            if (primaryStyle == null && secondaryStyle == null)
                return null;

            try
            {
                KmlLabelStyle primaryLabel = primaryStyle?.LabelStyle;
                KmlLabelStyle secondaryLabel = secondaryStyle?.LabelStyle;
                KmlLabelStyle labelStyle = null;
                if (primaryLabel != null)
                {
                    if (primaryLabel.IsDefault() && secondaryLabel != null)
                        primaryLabel.CopyFrom(secondaryLabel);
                    labelStyle = primaryLabel;
                }
                else if (secondaryLabel != null)
                {
                    labelStyle = secondaryLabel;
                }

                if (labelStyle == null)
                    return null;

                foreach (SymbolItem item in symbols)
                {
                    // Owner is null-checked here, unlike in the geometry symbol lookups.
                    KmlLabelStyle existing = item.Owner?.LabelStyle;
                    if (existing != null && existing.Equals(labelStyle))
                        return item;
                }

                var symbol = await CimSymbolBuilder.CreateTextSymbolAsync(labelStyle);
                string key = CreateSymbolKey(primaryStyle, secondaryStyle, symbols);
                var style = new Style();
                style.LabelStyle = labelStyle;
                var labelItem = new SymbolItem(symbol, key, style);
                symbols.Add(labelItem);
                return labelItem;
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }

            return null;
        }

        /// <summary>
        /// Resolves a style URL of the form "file#id". "#red" looks up "red" in the given list.
        /// "other.kml#red" downloads or locates other.kml relative to the source file, parses its
        /// styles and looks up "red". Anything that does not split into exactly two parts, such as
        /// "red" or "a#b#c", gives null.
        /// </summary>
        private Style ResolveStyleUrl(List<StyleSelector> styles, string styleUrl)
        {
            string[] parts = styleUrl.Split('#', StringSplitOptions.None);
            if (parts.Length != 2)
                return null;

            string file = parts[0];
            string id = parts[1];
            if (string.IsNullOrEmpty(file))
                return FindStyleById(styles, id);

            string basePath = _source.FileName;
            // The downloader is disposed once its file has been read and parsed.
            using (var downloader = ResourceDownloader.Create(file, basePath))
            {
                if (string.IsNullOrEmpty(downloader.FileName) || !File.Exists(downloader.FileName))
                    return null;

                List<StyleSelector> externalStyles = ParseStyles(File.ReadAllText(downloader.FileName));
                return FindStyleById(externalStyles, id);
            }
        }

        /// <summary>
        /// Parses a standalone KML text into a flat list of style selectors. DTDs are ignored and
        /// no XML resolver is set, so no external resources are fetched while loading.
        /// </summary>
        private static List<StyleSelector> ParseStyles(string xml)
        {
            var styles = new List<StyleSelector>();

            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            XDocument document;
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
                document = XDocument.Load(reader);

            foreach (XElement element in document.Elements())
                styles.AddRange(ParseStyleElements(element));

            return styles;
        }

        /// <summary>
        /// Depth-first search: an element whose local name is a selector tag is read as a selector
        /// and its children are not searched further; any other element is searched child by child.
        /// Namespaces are ignored because only LocalName is compared.
        /// </summary>
        private static IEnumerable<StyleSelector> ParseStyleElements(XElement element)
        {
            var styles = new List<StyleSelector>();

            if (StyleSelector.SelectorTags.Any(tag => tag == element.Name.LocalName))
            {
                StyleSelector selector = StyleSelector.ReadSelector(element);
                if (selector != null)
                    styles.Add(selector);
            }
            else
            {
                foreach (XElement child in element.Elements())
                    styles.AddRange(ParseStyleElements(child));
            }

            return styles;
        }

        /// <summary>
        /// Turns a selector into a concrete Style. A Style is returned as is, and a StyleMap yields
        /// its Normal pair, or its first pair when none is Normal. Other selector types and empty
        /// maps give null.
        /// </summary>
        private Style ResolveStyle(StyleSelector selector)
        {
            if (selector is Style style)
                return style;

            if (selector is StyleMap styleMap && styleMap.Styles != null && styleMap.Styles.Count > 0)
            {
                KmlStyleMapPair pair = styleMap.Styles.FirstOrDefault(p => p.State == KmlStyleMapPair.StyleState.Normal) ?? styleMap.Styles[0];
                if (pair.Style != null)
                    return pair.Style;

                // A pair without an inline style is resolved through its URL against the shared
                // style list.
                if (!string.IsNullOrEmpty(pair.StyleUrl))
                    return ResolveStyleUrl(_styles, pair.StyleUrl);
            }

            return null;
        }

        /// <summary>
        /// Finds the first selector whose Id equals the given id, compared case-sensitively, and
        /// reduces it to a Style, following a StyleMap the same way as ResolveStyle.
        /// </summary>
        private Style FindStyleById(List<StyleSelector> styles, string id)
        {
            if (styles == null || styles.Count == 0)
                return null;

            StyleSelector selector = styles.FirstOrDefault(s => string.Equals(id, s.Id));
            if (selector is Style style)
                return style;

            if (selector is not StyleMap styleMap || styleMap.Styles == null || styleMap.Styles.Count <= 0)
                return null;

            KmlStyleMapPair pair = styleMap.Styles.FirstOrDefault(p => p.State == KmlStyleMapPair.StyleState.Normal) ?? styleMap.Styles[0];
            if (pair.Style != null)
                return pair.Style;

            if (string.IsNullOrEmpty(pair.StyleUrl))
                return null;

            // A style map's URL is looked up first in the list that held the map (for example an
            // external file's styles) and then in the shared document styles.
            Style resolved = ResolveStyleUrl(styles, pair.StyleUrl);
            if (resolved == null)
                resolved = ResolveStyleUrl(_styles, pair.StyleUrl);
            return resolved;
        }

        /// <summary>
        /// Dispatches on the KML geometry type. Each simple type gives exactly one record, which
        /// may be null, while tracks and multi-tracks give a line record plus point records.
        /// Unknown types give an empty list, and the placemark is then skipped.
        /// </summary>
        private List<FeatureRecord> GetGeometry(KmlGeometry geometry)
        {
            var records = new List<FeatureRecord>();

            if (geometry is MultiGeometry multiGeometry)
                return GetMultiGeometryRecords(multiGeometry);

            if (geometry is Point2 point)
            {
                records.Add(CreatePointRecord(point));
                return records;
            }

            if (geometry is LineString line)
            {
                records.Add(CreateLineRecord(new List<LineString> { line }));
                return records;
            }

            if (geometry is LinearRing ring)
            {
                records.Add(CreateRingRecord(new List<LinearRing> { ring }));
                return records;
            }

            if (geometry is Polygon3 polygon)
            {
                records.Add(CreatePolygonRecord(new List<Polygon3> { polygon }));
                return records;
            }

            if (geometry is Track2 track)
            {
                records.AddRange(GetTrackRecords(track));
                return records;
            }

            if (geometry is MultiTrack multiTrack)
                records.AddRange(GetMultiTrackRecords(multiTrack));

            return records;
        }

        /// <summary>
        /// Flattens a MultiGeometry in a fixed order: nested multi-geometries, each point on its
        /// own, grouped lines, grouped rings, grouped polygons, then tracks and multi-tracks.
        /// </summary>
        private List<FeatureRecord> GetMultiGeometryRecords(MultiGeometry multiGeometry)
        {
            var records = new List<FeatureRecord>();

            foreach (MultiGeometry nested in multiGeometry.Geometries.OfType<MultiGeometry>())
                records.AddRange(GetMultiGeometryRecords(nested));

            // Points are never merged: every Point becomes its own point record.
            List<FeatureRecord> points = multiGeometry.Geometries.OfType<Point2>().Select(CreatePointRecord).ToList();
            if (points.Count > 0)
                records.AddRange(points);

            records.AddRange(GroupGeometries<LineString>(multiGeometry.Geometries, CreateLineRecord));
            records.AddRange(GroupGeometries<LinearRing>(multiGeometry.Geometries, CreateRingRecord));
            records.AddRange(GroupGeometries<Polygon3>(multiGeometry.Geometries, CreatePolygonRecord));

            foreach (Track2 track in multiGeometry.Geometries.OfType<Track2>().ToList())
                records.AddRange(GetTrackRecords(track));

            foreach (MultiTrack multiTrack in multiGeometry.Geometries.OfType<MultiTrack>().ToList())
                records.AddRange(GetMultiTrackRecords(multiTrack));

            return records;
        }

        /// <summary>
        /// Merges all members of type T into one record when they share visibility, extrusion and
        /// altitude mode; otherwise each member gets its own record. For example, three LineStrings
        /// that all use clampToGround give one polyline with three paths, but if one is extruded
        /// they give three polylines.
        /// </summary>
        private static IEnumerable<FeatureRecord> GroupGeometries<T>(IEnumerable<KmlGeometry> geometries, Func<List<T>, FeatureRecord> createRecord)
            where T : IAltitudeSettings, IVisibilityState
        {
            List<T> items = geometries.OfType<T>().ToList();
            if (items.Count == 0)
                return new List<FeatureRecord>();

            T first = items[0];
            bool differs = items.Any(item =>
                !Equals(item.IsVisible, first.IsVisible)
                || !Equals(item.IsExtruded, first.IsExtruded)
                || !Equals(item.AltitudeMode, first.AltitudeMode));

            if (differs)
                return items.Select(item => createRecord(new List<T> { item }));

            return new List<FeatureRecord> { createRecord(items) };
        }

        /// <summary>
        /// Converts a KML point into a WGS84 MapPoint, keeping Z only when requested. It returns
        /// null when the conversion fails or the point does not intersect the frame envelope.
        /// </summary>
        private FeatureRecord CreatePointRecord(Point2 point)
        {
            MapPoint mapPoint = point.Coordinate.ToMapPoint(_options.KeepZCoordinate);
            if (mapPoint == null)
                return null;

            mapPoint = (MapPoint)GeometryEngine.Instance.Project(mapPoint, _spatialReference);
            // Points use an Intersects test, while the line, ring, polygon and track builders
            // reject by Disjoint; both keep geometries touching the frame.
            if (_options.WithinDataframe && _options.DataFrame != null && !GeometryEngine.Instance.Intersects(mapPoint, _options.DataFrame))
                return null;

            var record = new FeatureRecord();
            record.Geometry = mapPoint;
            var attributes = new Dictionary<KmlField, object>();
            attributes.Add(KmlField.Extrude, point.IsExtruded);
            attributes.Add(KmlField.AltitudeMode, point.AltitudeMode);
            record.Data = attributes;
            return record;
        }

        /// <summary>
        /// Builds one polyline with one path per LineString. Attribute values come from the first
        /// line only, which is enough when GroupGeometries has merged lines that share these
        /// properties.
        /// </summary>
        private FeatureRecord CreateLineRecord(List<LineString> lines)
        {
            Polyline polyline = GeometryConversion.CreatePolylineFromPaths(lines, _options.KeepZCoordinate);
            if (polyline == null)
                return null;

            polyline = (Polyline)GeometryEngine.Instance.Project(polyline, _spatialReference);
            if (_options.WithinDataframe && _options.DataFrame != null && GeometryEngine.Instance.Disjoint(polyline, _options.DataFrame))
                return null;

            var record = new FeatureRecord();
            record.Geometry = polyline;
            var attributes = new Dictionary<KmlField, object>();
            attributes.Add(KmlField.Extrude, lines[0].IsExtruded);
            attributes.Add(KmlField.AltitudeMode, lines[0].AltitudeMode);
            attributes.Add(KmlField.Tessellate, lines[0].IsVisible);
            record.Data = attributes;
            return record;
        }

        /// <summary>
        /// Rings become a polyline outline rather than a polygon, with attributes taken from the
        /// first ring.
        /// </summary>
        private FeatureRecord CreateRingRecord(List<LinearRing> rings)
        {
            Polyline polyline = GeometryConversion.CreatePolylineFromSegments(rings, _options.KeepZCoordinate);
            if (polyline == null)
                return null;

            polyline = (Polyline)GeometryEngine.Instance.Project(polyline, _spatialReference);
            if (_options.WithinDataframe && _options.DataFrame != null && GeometryEngine.Instance.Disjoint(polyline, _options.DataFrame))
                return null;

            var record = new FeatureRecord();
            record.Geometry = polyline;
            var attributes = new Dictionary<KmlField, object>();
            attributes.Add(KmlField.Extrude, rings[0].IsExtruded);
            attributes.Add(KmlField.AltitudeMode, rings[0].AltitudeMode);
            attributes.Add(KmlField.Tessellate, rings[0].IsVisible);
            record.Data = attributes;
            return record;
        }

        /// <summary>
        /// Builds one polygon from all given KML polygons, taking attributes from the first one,
        /// after projecting it and checking it against the frame.
        /// </summary>
        private FeatureRecord CreatePolygonRecord(List<Polygon3> polygons)
        {
            Polygon polygon = GeometryConversion.CreatePolygonFromRings(polygons, _options.KeepZCoordinate);
            if (polygon == null)
                return null;

            polygon = (Polygon)GeometryEngine.Instance.Project(polygon, _spatialReference);
            if (_options.WithinDataframe && _options.DataFrame != null && GeometryEngine.Instance.Disjoint(polygon, _options.DataFrame))
                return null;

            var record = new FeatureRecord();
            record.Geometry = polygon;
            var attributes = new Dictionary<KmlField, object>();
            attributes.Add(KmlField.Extrude, polygons[0].IsExtruded);
            attributes.Add(KmlField.AltitudeMode, polygons[0].AltitudeMode);
            attributes.Add(KmlField.Tessellate, polygons[0].IsVisible);
            record.Data = attributes;
            return record;
        }

        /// <summary>
        /// Returns the whole track as one polyline record followed by one point record per track
        /// position. If the line cannot be built or lies outside the frame, the result is empty and
        /// no point records are produced either.
        /// </summary>
        private IEnumerable<FeatureRecord> GetTrackRecords(Track2 track)
        {
            var records = new List<FeatureRecord>();

            Polyline polyline = GeometryConversion.CreatePolylineFromPart(track, _options.KeepZCoordinate);
            if (polyline == null)
                return records;

            polyline = (Polyline)GeometryEngine.Instance.Project(polyline, _spatialReference);
            if (_options.WithinDataframe && _options.DataFrame != null && GeometryEngine.Instance.Disjoint(polyline, _options.DataFrame))
                return records;

            var record = new FeatureRecord();
            record.Geometry = polyline;
            var attributes = new Dictionary<KmlField, object>();
            attributes.Add(KmlField.AltitudeMode, track.AltitudeMode);
            record.Data = attributes;

            records.Add(record);
            records.AddRange(GetTrackPointRecords(track));
            return records;
        }

        /// <summary>
        /// Builds one point record per track position. The index ties the i-th point to the i-th
        /// When value and to the i-th value of each SimpleArrayData; shorter lists give null.
        /// </summary>
        private IEnumerable<FeatureRecord> GetTrackPointRecords(Track2 track)
        {
            List<MapPoint> points = GeometryConversion.ToPointList(track, _options.KeepZCoordinate);
            if (points == null)
                return Enumerable.Empty<FeatureRecord>();

            var records = new List<FeatureRecord>();
            int index = 0;
            foreach (MapPoint point in points)
            {
                MapPoint projected = GeometryEngine.Instance.Project(point, _spatialReference) as MapPoint;
                if (_options.WithinDataframe && _options.DataFrame != null && GeometryEngine.Instance.Disjoint(projected, _options.DataFrame))
                    return Enumerable.Empty<FeatureRecord>();

                var extendedData = new Dictionary<string, object>();
                List<SchemaData> schemaData = track.ExtendedData.DataItems;
                if (schemaData != null)
                {
                    foreach (SchemaData data in schemaData)
                    {
                        List<SimpleArrayData> arrays = data.SimpleArrayItems;
                        if (arrays == null)
                            continue;

                        foreach (SimpleArrayData array in arrays)
                            extendedData[array.Name] = array.Values.Count > index ? array.Values[index] : null;
                    }
                }

                var record = new FeatureRecord();
                record.Geometry = projected;
                var attributes = new Dictionary<KmlField, object>();
                attributes.Add(KmlField.AltitudeMode, track.AltitudeMode);
                // With 5 points and 3 When values, points 0 to 2 get timestamps and points 3 and 4
                // get null.
                attributes.Add(KmlField.Timestamp, track.Whens.Count > index ? track.Whens[index] : null);
                attributes.Add(KmlField.ExtendedData, extendedData);
                record.Data = attributes;

                records.Add(record);
                index++;
            }

            return records;
        }

        /// <summary>
        /// Returns one polyline record for all tracks together, followed by the point records of
        /// each track in order. If the combined line is missing or outside the frame, nothing is
        /// returned.
        /// </summary>
        private IEnumerable<FeatureRecord> GetMultiTrackRecords(MultiTrack multiTrack)
        {
            var records = new List<FeatureRecord>();

            Polyline polyline = GeometryConversion.CreatePolylineFromGroups(multiTrack, _options.KeepZCoordinate);
            if (polyline == null)
                return records;

            polyline = (Polyline)GeometryEngine.Instance.Project(polyline, _spatialReference);
            if (_options.WithinDataframe && _options.DataFrame != null && GeometryEngine.Instance.Disjoint(polyline, _options.DataFrame))
                return records;

            var record = new FeatureRecord();
            record.Geometry = polyline;
            var attributes = new Dictionary<KmlField, object>();
            attributes.Add(KmlField.AltitudeMode, multiTrack.AltitudeMode);
            record.Data = attributes;
            records.Add(record);

            foreach (Track2 track in multiTrack.Tracks)
                records.AddRange(GetTrackPointRecords(track));

            return records;
        }

        /// <summary>
        /// Counts leaf features recursively, with containers adding only their contents. A folder
        /// holding 2 placemarks next to 1 root placemark gives 3, and null input gives 0.
        /// </summary>
        private static int CountFeatures(IEnumerable<KmlFeature> features)
        {
            int count = 0;
            foreach (KmlFeature feature in features ?? Enumerable.Empty<KmlFeature>())
            {
                if (feature is IKmlContainer container)
                    count += CountFeatures(container.Features);
                else
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Returns the first cached importer whose MatchesGeometry accepts the geometry type and
        /// layer name. Otherwise it creates one on the queued task, adds it to the container with
        /// the name field, and caches it for later records.
        /// </summary>
        internal async Task<KmlLayerImporter> FindOrCreateLayerAsync(GeometryType geometryType, string layerName, ILayerContainerEdit container, ICancelTracker cancelTracker)
        {
            KmlLayerImporter layer = await QueuedTask.Run(() => _layers.FirstOrDefault(l => l.MatchesGeometry(geometryType, layerName)));
            if (layer == null)
            {
                layer = await QueuedTask.Run(() => new KmlLayerImporter(geometryType, layerName, _options, _markerFactory));
                await layer.AddToMapAsync(container, _nameField, cancelTracker);
                _layers.Add(layer);
            }

            return layer;
        }

        /// <summary>
        /// Makes every importer's target layer visible, skipping importers without one; ImportAsync
        /// calls this on the queued task after all rows are written.
        /// </summary>
        private void ShowLayers()
        {
            IEnumerable<FeatureLayer> featureLayers = _layers.Select(l => l.TargetLayer2).Where(l => l != null);
            foreach (FeatureLayer featureLayer in featureLayers)
                featureLayer.SetVisibility(true);
        }
    }
}
