/*
 * Reads a KML source and builds an in-memory tree of output folders and layers from it. Each layer
 * holds features stored as WKB with attribute values, plus symbols made from the KML styles. The
 * constructor loads the document and prepares the geometry and picture-marker helpers. Import then
 * fills the shared field list and walks the KML tree recursively through ImportFeatures. For each
 * placemark it converts the shape, resolves inline and shared styles, and adds one feature per
 * produced geometry to a layer chosen by name and geometry type. Layers are cached for the whole
 * import, and symbol bindings are cached per layer, so equal styles reuse one symbol.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    public class KmlImporter
    {
        private readonly KmlImporterParameters _parameters;
        private readonly FeatureFactory _featureFactory;
        private readonly string _basePath;
        private readonly INamedCollection _document;
        private readonly PictureMarkerFactory _pictureMarkerFactory;
        /// <summary>
        /// Set only when attributes are kept and output is split by folders; otherwise it stays
        /// null and is passed as null to every layer created in GetOrCreateLayer.
        /// </summary>
        private IDictionary<string, List<AttributeField>> _fieldsByFolder;
        /// <summary>
        /// Importer-wide flag, so GetSymbol gives a default symbol to at most one layer: the first
        /// one whose feature resolves no style symbol.
        /// </summary>
        private bool _defaultSymbolAssigned;
        /// <summary>
        /// Field list shared by every layer created in GetOrCreateLayer; Import fills it before any
        /// placemark is read, so all layers see the same fixed and merged fields.
        /// </summary>
        private readonly List<AttributeField> _fields = new List<AttributeField>();
        /// <summary>
        /// Every layer created during this import, searched by name and geometry type so that later
        /// placemarks reuse an existing layer instead of creating a duplicate.
        /// </summary>
        private readonly List<Layer> _layers = new List<Layer>();

        internal KmlImporter(KmlImporterParameters parameters)
        {
            _parameters = parameters;
            string extentText = _parameters.Extent;
            // The extent parameter is optional JSON; a null or empty text gives a null envelope,
            // which is handed to FeatureFactory as is.
            ArcGIS.Core.Geometry.Envelope extent = !string.IsNullOrEmpty(extentText) ? EnvelopeBuilderEx.FromJson(extentText) : null;

            _featureFactory = new FeatureFactory(extent, _parameters.KeepZ);
            string kmlPath = _parameters.FilePath;
            IResource resource = SourceFactory.Open(kmlPath, true);
            // Relative style-file locations and icon paths are later resolved against this
            // directory, taken from the opened resource's file name rather than from kmlPath.
            _basePath = Path.GetDirectoryName(resource.FileName);
            _document = SourceLoader.Instance.Load(kmlPath, true);
            _pictureMarkerFactory = new PictureMarkerFactory(_basePath);
        }

        public int GetFeatureCount()
        {
            return CountFeatures(_document.Entries);
        }

        /// <summary>
        /// Counts only leaf entries: a ContainerNode adds the count of its children, not itself.
        /// Example: a folder with two placemarks and a subfolder holding one gives 2 + 1 = 3; an
        /// empty collection gives 0.
        /// </summary>
        private static int CountFeatures(IReadOnlyCollection<KmlFeature> features)
        {
            int count = 0;
            foreach (KmlFeature feature in features)
            {
                ContainerNode featureSet = feature as ContainerNode;
                if (featureSet != null)
                {
                    count += CountFeatures(featureSet.Children);
                }
                else
                {
                    count++;
                }
            }
            return count;
        }

        public KmlImportResult Import()
        {
            KmlImportResult result = new KmlImportResult();
            // The root output folder is named after the output dataset name, and every created
            // subfolder and layer hangs below it.
            Folder rootFolder = new Folder();
            rootFolder.Name = _parameters.OutputDatasetName;
            result.Data = rootFolder;

            FixedAttribute[] fixedAttributes = _parameters.Fields;
            // The fixed attribute is found by a decoded name. When present, its text field is
            // added first, so it comes before the label field and any KML attribute fields in
            // every layer's schema.
            FixedAttribute idAttribute = fixedAttributes.FirstOrDefault(a => string.Equals(a.Name, StringDecoder.Decode("", 57719)));
            if (idAttribute != null)
            {
                AttributeField idField = AttributeField.CreateText(idAttribute.Type);
                _fields.Add(idField);
            }

            FixedAttribute nameAttribute = fixedAttributes.FirstOrDefault(a => string.Equals(a.Name, StringDecoder.Decode("", 58119)));
            if (nameAttribute != null)
            {
                AttributeField nameField = AttributeField.CreateLabel(nameAttribute.Type);
                _fields.Add(nameField);
            }

            // KML's own attribute fields are kept only on request. In split mode they are grouped
            // per folder by BuildFieldGroups instead of being merged into the single shared list.
            if (_parameters.KeepAttributes)
            {
                if (_parameters.SplitByFolders)
                {
                    _fieldsByFolder = FieldMapping.BuildFieldGroups((IFeatureSet)_document);
                }
                else
                {
                    _fields.AddRange(FieldMapping.CollectFields(_document.Entries));
                }
            }

            // Only the first top-level entry is checked for document styles; if it is not a
            // DocumentContainer, the top level starts with an empty style list.
            DocumentContainer document = _document.Entries.FirstOrDefault() as DocumentContainer;
            ImportFeatures(_document.Entries, result.Data, document != null ? document.Styles : new List<StyleSelector>());
            return result;
        }

        /// <summary>
        /// A document passes its own style list to its children and replaces the inherited one,
        /// while a folder passes on the styles of its enclosing level. Entries that are neither
        /// document, folder nor placemark are skipped.
        /// </summary>
        private void ImportFeatures(IEnumerable<KmlFeature> features, Folder folder, List<StyleSelector> styles)
        {
            if (features == null)
                return;

            foreach (KmlFeature feature in features)
            {
                DocumentContainer document = feature as DocumentContainer;
                if (document != null)
                {
                    ImportFeatures(document.Children, GetTargetFolder(folder, document.Name), document.Styles);
                    continue;
                }

                KmlFolder kmlFolder = feature as KmlFolder;
                if (kmlFolder != null)
                {
                    ImportFeatures(kmlFolder.Children, GetTargetFolder(folder, kmlFolder.Name), styles);
                    continue;
                }

                Placemark placemark = feature as Placemark;
                if (placemark != null)
                {
                    ImportPlacemark(placemark, folder, styles);
                }
            }
        }

        /// <summary>
        /// A null parent stays null. Without splitting, everything lands in the parent. With
        /// splitting, each KML document or folder gets a new output subfolder with its name, even
        /// when a sibling of that name already exists; the returned Last() is the folder just
        /// added.
        /// </summary>
        private Folder GetTargetFolder(Folder parent, string name)
        {
            if (parent == null)
                return null;

            if (!_parameters.SplitByFolders)
                return parent;

            List<Folder> subfolders = parent.Folders;
            Folder folder = new Folder();
            folder.Name = name;
            subfolders.Add(folder);
            return subfolders.Last();
        }

        /// <summary>
        /// The lookup key is name plus geometry type, so one KML folder with points and lines
        /// yields two layers. A new layer is added only to the folder that is current at its
        /// creation; later placemarks in another output folder with the same name and type reuse
        /// it. Schema rules of the output storage are applied once, at creation.
        /// </summary>
        private Layer GetOrCreateLayer(string layerName, ArcGIS.Core.Geometry.GeometryType geometryType, Folder folder)
        {
            Layer layer = _layers.FirstOrDefault(l => l.MatchesNameAndType(layerName, geometryType));
            if (layer != null)
                return layer;

            Layer newLayer = new Layer(layerName, geometryType, _fields, _fieldsByFolder);
            newLayer.Name = CreateDatasetName(layerName, geometryType);
            layer = newLayer;
            layer.ApplySchema(WorkspaceContextFactory.GetFieldRules(_parameters.OutputStorage));
            _layers.Add(layer);
            folder.Layers.Add(layer);
            return layer;
        }

        /// <summary>
        /// Placemarks with no shape, and hidden ones when only visible placemarks are wanted, are
        /// skipped. A shape may yield several geometries; each becomes its own feature and can go
        /// to a different layer by its geometry type.
        /// </summary>
        private void ImportPlacemark(Placemark placemark, Folder folder, List<StyleSelector> styles)
        {
            Geometry2 kmlGeometry = placemark.Shape;
            if (kmlGeometry == null)
                return;

            if (_parameters.ImportVisiblePlacemarksOnly && !placemark.Visibility)
                return;

            List<GeometryState> geometries = _featureFactory.CreateFeatures(placemark.Shape);
            if (geometries == null || geometries.Count == 0)
                return;

            // Only the first inline style selector is used; the shared style comes from the
            // styleUrl. Both are kept apart so the symbol lookups can merge them per sub-style.
            StyleDefinition inlineStyle = placemark.Styles != null && placemark.Styles.Count > 0 ? ResolveStyle(placemark.Styles[0], styles) : null;
            StyleDefinition sharedStyle = FindStyleByUrl(styles, placemark.StyleUrl);
            // In split mode the layer is named after the placemark's parent entry; otherwise the
            // name is null, and CreateDatasetName then uses only prefix and suffix.
            string layerName = _parameters.SplitByFolders ? placemark.Parent.Name : null;

            foreach (GeometryState state in geometries.Where(g => g != null))
            {
                ArcGIS.Core.Geometry.Geometry geometry = state.Geometry;
                Layer layer = GetOrCreateLayer(layerName, geometry.GeometryType, folder);
                // The layer already exists at this point, so any exception while building this
                // feature discards only this geometry and the loop moves to the next one.
                try
                {
                    // The cloned geometry is what gets styled and written as WKB below.
                    geometry = GeometryCloner.Clone(geometry, true);
                    SymbolBinding symbol = GetSymbol(inlineStyle, sharedStyle, geometry.GeometryType, layer);
                    SymbolBinding labelSymbol = FindOrCreateLabelSymbol(inlineStyle, sharedStyle, layer.LabelSources);

                    // The bound symbol names travel with the row as values for the Note and Title
                    // field codes, as an empty string when no symbol or label was bound.
                    Dictionary<FieldCode, object> symbolNames = new Dictionary<FieldCode, object>();
                    symbolNames.Add(FieldCode.Note, (symbol != null ? symbol.SymbolName : null) ?? string.Empty);
                    symbolNames.Add(FieldCode.Title, (labelSymbol != null ? labelSymbol.SymbolName : null) ?? string.Empty);

                    List<object> values = FieldMapping.ReadRowValues(placemark, state, symbolNames, layer.Records);
                    Feature feature = new Feature();
                    feature.WKB = GeometryWkbExtensions.ToWkb(geometry);
                    feature.Attributes = values.ToArray();
                    layer.Features.Add(feature);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds output dataset name + validated layer name + a geometry-type suffix, with one
        /// more decoded suffix for one workspace factory. Example: prefix "Out", layer "Roads",
        /// polyline gives "Out" + the validated "Roads" + the polyline suffix. Types other than
        /// point, polyline and polygon get no suffix.
        /// </summary>
        private string CreateDatasetName(string layerName, ArcGIS.Core.Geometry.GeometryType geometryType)
        {
            GPWorkspaceInfo workspace = _parameters.OutputStorage;
            string prefix = _parameters.OutputDatasetName;
            string name = layerName != null ? DatasetNameValidator.GetValidName(workspace, layerName) : "";

            string suffix;
            if (geometryType == ArcGIS.Core.Geometry.GeometryType.Point)
            {
                suffix = StringDecoder.Decode("", 59449);
            }
            else if (geometryType == ArcGIS.Core.Geometry.GeometryType.Polyline)
            {
                suffix = StringDecoder.Decode("", 63041);
            }
            else if (geometryType == ArcGIS.Core.Geometry.GeometryType.Polygon)
            {
                suffix = StringDecoder.Decode("", 62611);
            }
            else
            {
                suffix = "";
            }

            string datasetName = string.Concat(prefix, name, suffix);
            if (string.Equals(workspace.FactoryID, StringDecoder.Decode("", 59109)))
            {
                datasetName = string.Concat(datasetName, StringDecoder.Decode("", 58922));
            }
            return datasetName;
        }

        /// <summary>
        /// A plain style is returned as is. A style map picks its Normal pair, or its first pair
        /// when none is Normal. The pair's own style wins; otherwise its URL is looked up in the
        /// same list. Any other selector, or an empty map, gives null.
        /// </summary>
        private StyleDefinition ResolveStyle(StyleSelector selector, List<StyleSelector> styles)
        {
            StyleDefinition style = selector as StyleDefinition;
            if (style != null)
                return style;

            StyleMap2 styleMap = selector as StyleMap2;
            if (styleMap == null)
                return null;

            List<StyleMap> pairs = styleMap.Styles;
            if (pairs == null || pairs.Count <= 0)
                return null;

            StyleMap pair = pairs.FirstOrDefault(p => p.Key == StyleMap.StyleMapKey.Normal) ?? pairs[0];
            style = pair.Style;
            if (style != null)
                return style;

            return FindStyleByUrl(styles, pair.StyleUrl);
        }

        /// <summary>
        /// The URL must split into exactly two parts on '#'. "#red" is looked up in the given list;
        /// "styles.kml#red" opens "styles.kml" against _basePath and finds "red" among its parsed
        /// styles. "red" or "a#b#c" give null.
        /// </summary>
        private StyleDefinition FindStyleByUrl(List<StyleSelector> styles, string styleUrl)
        {
            if (string.IsNullOrEmpty(styleUrl))
                return null;

            string[] parts = styleUrl.Split('#', StringSplitOptions.None);
            if (parts.Length != 2)
                return null;

            string location = parts[0];
            string styleId = parts[1];
            if (string.IsNullOrEmpty(location))
                return FindStyleById(styles, styleId);

            // The downloader is disposed once read; a missing target file or empty content gives
            // null. Each call opens and parses the external source anew.
            using (FileDownloader source = SourceOpener.ohr(location, _basePath))
            {
                string content = File.Exists(source.TargetPath) ? File.ReadAllText(source.TargetPath) : null;
                if (string.IsNullOrEmpty(content))
                    return null;

                List<StyleSelector> externalStyles = ParseStyles(content);
                return FindStyleById(externalStyles, styleId);
            }
        }

        /// <summary>
        /// The first selector whose Id matches is resolved; when none matches, ResolveStyle
        /// receives null and returns null.
        /// </summary>
        private StyleDefinition FindStyleById(List<StyleSelector> styles, string styleId)
        {
            if (styles == null || styles.Count == 0)
                return null;

            StyleSelector selector = styles.FirstOrDefault(s => string.Equals(styleId, s.Id));
            return ResolveStyle(selector, styles);
        }

        /// <summary>
        /// Parses the whole text as XML and collects style selectors from each child subtree of the
        /// root.
        /// </summary>
        private static List<StyleSelector> ParseStyles(string content)
        {
            List<StyleSelector> styles = new List<StyleSelector>();
            foreach (XElement element in XElement.Parse(content).Elements())
            {
                List<StyleSelector> elementStyles = ReadStyles(element);
                styles.AddRange(elementStyles);
            }
            return styles;
        }

        /// <summary>
        /// Depth-first search: an element whose local name is a style selector name is parsed and
        /// its children are not searched; any other element is descended into.
        /// </summary>
        private static List<StyleSelector> ReadStyles(XElement element)
        {
            List<StyleSelector> styles = new List<StyleSelector>();
            if (StyleSelector.ElementNames.Any(name => string.Equals(name, element.Name.LocalName)))
            {
                StyleSelector selector = StyleSelector.ParseStyleSelector(element);
                if (selector != null)
                {
                    styles.Add(selector);
                }
                return styles;
            }

            foreach (XElement child in element.Elements())
            {
                List<StyleSelector> childStyles = ReadStyles(child);
                styles.AddRange(childStyles);
            }
            return styles;
        }

        /// <summary>
        /// When no symbol can be made and no default has been assigned yet, this layer is enabled
        /// and given a default symbol for its geometry type.
        /// </summary>
        private SymbolBinding GetSymbol(StyleDefinition inlineStyle, StyleDefinition sharedStyle, ArcGIS.Core.Geometry.GeometryType geometryType, Layer layer)
        {
            SymbolBinding binding = FindOrCreateSymbol(inlineStyle, sharedStyle, geometryType, layer.RendererClasses);
            CIMSymbol symbol = binding != null ? binding.Symbol : null;
            if (symbol == null && !_defaultSymbolAssigned)
            {
                layer.IsEnabled = true;
                layer.Symbol = CreateDefaultSymbol(geometryType);
                _defaultSymbolAssigned = true;
            }
            return binding;
        }

        /// <summary>
        /// Per geometry type the matching sub-style is chosen: the inline one wins, and when it has
        /// values and a shared one exists, the shared values are merged into the inline object
        /// itself. An existing binding with an equal stored sub-style is reused; otherwise a new
        /// symbol is added, named by the list count.
        /// </summary>
        private SymbolBinding FindOrCreateSymbol(StyleDefinition inlineStyle, StyleDefinition sharedStyle, ArcGIS.Core.Geometry.GeometryType geometryType, List<SymbolBinding> symbols)
        {
            if (inlineStyle == null && sharedStyle == null)
                return null;

            if (geometryType == ArcGIS.Core.Geometry.GeometryType.Point)
            {
                IconStyle inlineIcon = inlineStyle != null ? inlineStyle.IconStyle : null;
                IconStyle sharedIcon = sharedStyle != null ? sharedStyle.IconStyle : null;
                IconStyle icon = null;
                if (inlineIcon != null)
                {
                    if (inlineIcon.HasValues() && sharedIcon != null)
                        inlineIcon.MergeFrom(sharedIcon);
                    icon = inlineIcon;
                }
                else if (sharedIcon != null)
                {
                    icon = sharedIcon;
                }

                if (icon == null)
                    return null;

                foreach (SymbolBinding existing in symbols)
                {
                    if (existing.Context.IconStyle != null && existing.Context.IconStyle.Equals(icon))
                        return existing;
                }

                CIMPointSymbol pointSymbol = SymbolFactory.CreatePointSymbol(icon, _pictureMarkerFactory);
                // CreateSymbolName reads only the list count, so passing nulls here gives the same
                // name as for lines and polygons.
                string pointName = CreateSymbolName(null, null, symbols);
                StyleDefinition pointStyle = new StyleDefinition();
                pointStyle.IconStyle = icon;
                SymbolBinding pointBinding = new SymbolBinding(pointSymbol, pointName, pointStyle);
                symbols.Add(pointBinding);
                return pointBinding;
            }

            if (geometryType == ArcGIS.Core.Geometry.GeometryType.Polyline)
            {
                LineStyle inlineLine = inlineStyle != null ? inlineStyle.LineStyle : null;
                LineStyle sharedLine = sharedStyle != null ? sharedStyle.LineStyle : null;
                LineStyle line = null;
                if (inlineLine != null)
                {
                    if (inlineLine.HasValues() && sharedLine != null)
                        inlineLine.MergeFrom(sharedLine);
                    line = inlineLine;
                }
                else if (sharedLine != null)
                {
                    line = sharedLine;
                }

                if (line == null)
                    return null;

                foreach (SymbolBinding existing in symbols)
                {
                    if (existing.Context.LineStyle != null && existing.Context.LineStyle.Equals(line))
                        return existing;
                }

                CIMLineSymbol lineSymbol = SymbolFactory.CreateLineSymbol(line);
                string lineName = CreateSymbolName(inlineStyle, sharedStyle, symbols);
                StyleDefinition lineStyle = new StyleDefinition();
                lineStyle.LineStyle = line;
                SymbolBinding lineBinding = new SymbolBinding(lineSymbol, lineName, lineStyle);
                symbols.Add(lineBinding);
                return lineBinding;
            }

            // Types other than point, polyline and polygon get no symbol, so GetSymbol may fall
            // back to the default.
            if (geometryType != ArcGIS.Core.Geometry.GeometryType.Polygon)
                return null;

            PolyStyle inlinePoly = inlineStyle != null ? inlineStyle.PolyStyle : null;
            PolyStyle sharedPoly = sharedStyle != null ? sharedStyle.PolyStyle : null;
            PolyStyle poly = null;
            if (inlinePoly != null)
            {
                if (inlinePoly.HasValues() && sharedPoly != null)
                    inlinePoly.MergeFrom(sharedPoly);
                poly = inlinePoly;
            }
            else if (sharedPoly != null)
            {
                poly = sharedPoly;
            }

            LineStyle inlineOutline = inlineStyle != null ? inlineStyle.LineStyle : null;
            LineStyle sharedOutline = sharedStyle != null ? sharedStyle.LineStyle : null;
            LineStyle outline = null;
            if (inlineOutline != null)
            {
                if (inlineOutline.HasValues() && sharedOutline != null)
                    inlineOutline.MergeFrom(sharedOutline);
                outline = inlineOutline;
            }
            else if (sharedOutline != null)
            {
                outline = sharedOutline;
            }

            // A polygon needs a fill or an outline; either one alone is enough to build a symbol.
            if (poly == null && outline == null)
                return null;

            // Because of the null checks on the stored side, a binding stored with a null outline
            // or fill never matches here, so such a style adds a new binding for each feature that
            // uses it.
            foreach (SymbolBinding existing in symbols)
            {
                if (existing.Context.LineStyle != null && existing.Context.LineStyle.Equals(outline)
                    && existing.Context.PolyStyle != null && existing.Context.PolyStyle.Equals(poly))
                    return existing;
            }

            CIMPolygonSymbol polygonSymbol = SymbolFactory.CreatePolygonSymbol(poly, outline);
            string polygonName = CreateSymbolName(inlineStyle, sharedStyle, symbols);
            StyleDefinition polygonStyle = new StyleDefinition();
            polygonStyle.LineStyle = outline;
            polygonStyle.PolyStyle = poly;
            SymbolBinding polygonBinding = new SymbolBinding(polygonSymbol, polygonName, polygonStyle);
            symbols.Add(polygonBinding);
            return polygonBinding;
        }

        /// <summary>
        /// Points get the factory's default marker at size 1; lines and fills use the arguments
        /// 175, 175, 175, 100, and polygon outlines 110, 110, 110, 100. Any other type gives null.
        /// </summary>
        private CIMSymbol CreateDefaultSymbol(ArcGIS.Core.Geometry.GeometryType geometryType)
        {
            if (geometryType == ArcGIS.Core.Geometry.GeometryType.Point)
            {
                return CimContext.Instance.MakePointSymbol(_pictureMarkerFactory.CreateDefaultMarker(1f));
            }
            if (geometryType == ArcGIS.Core.Geometry.GeometryType.Polyline)
            {
                return CimContext.Instance.MakeLineSymbol(ColorSource.Instance.MakeRgb(175d, 175d, 175d, 100d));
            }
            if (geometryType == ArcGIS.Core.Geometry.GeometryType.Polygon)
            {
                return CimContext.Instance.MakePolygonSymbol(
                    CimContext.Instance.MakeFill(ColorSource.Instance.MakeRgb(175d, 175d, 175d, 100d)),
                    CimContext.Instance.MakeStroke(ColorSource.Instance.MakeRgb(110d, 110d, 110d, 100d)));
            }
            return null;
        }

        /// <summary>
        /// The name is the list count before the new binding is added, so names run "0", "1", "2"
        /// within each layer's list; the invariant culture keeps the digits the same on every
        /// locale.
        /// </summary>
        private static string CreateSymbolName(StyleDefinition inlineStyle, StyleDefinition sharedStyle, List<SymbolBinding> symbols)
        {
            int count = symbols.Count;
            return count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same merge and reuse rules as FindOrCreateSymbol, applied to label styles, with a
        /// background applied to the new text symbol. Any exception is logged and null is returned,
        /// so the Title value stays empty and the feature is still written.
        /// </summary>
        private static SymbolBinding FindOrCreateLabelSymbol(StyleDefinition inlineStyle, StyleDefinition sharedStyle, List<SymbolBinding> labelSymbols)
        {
            if (inlineStyle == null && sharedStyle == null)
                return null;

            try
            {
                LabelStyle inlineLabel = inlineStyle != null ? inlineStyle.LabelStyle : null;
                LabelStyle sharedLabel = sharedStyle != null ? sharedStyle.LabelStyle : null;
                LabelStyle label = null;
                if (inlineLabel != null)
                {
                    if (inlineLabel.HasValues() && sharedLabel != null)
                        inlineLabel.MergeFrom(sharedLabel);
                    label = inlineLabel;
                }
                else if (sharedLabel != null)
                {
                    label = sharedLabel;
                }

                if (label == null)
                    return null;

                foreach (SymbolBinding existing in labelSymbols)
                {
                    StyleDefinition existingStyle = existing.Context;
                    LabelStyle existingLabel = existingStyle != null ? existingStyle.LabelStyle : null;
                    if (existingLabel != null && existingLabel.Equals(label))
                        return existing;
                }

                CIMTextSymbol textSymbol = SymbolFactory.CreateTextSymbol(label);
                SymbolFactory.ApplyBackground(textSymbol);
                string name = CreateSymbolName(inlineStyle, sharedStyle, labelSymbols);
                StyleDefinition style = new StyleDefinition();
                style.LabelStyle = label;
                SymbolBinding binding = new SymbolBinding(textSymbol, name, style);
                labelSymbols.Add(binding);
                return binding;
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex);
            }
            return null;
        }
    }
}
