/*
 * Turns the features of a FeatureSource into KML placemarks, folders and styles, and can also
 * render a layer to an image placed as a ground overlay. ExportFeatures is the main path: it picks
 * the altitude settings, builds a projection to WGS 84, walks the row groups from
 * FeatureRowEnumerable, and for each feature builds a geometry placemark and, where possible, a
 * label placemark, returning both lists in a PlacemarkSet. The converter, altitude and projection
 * fields are set at the start of ExportFeatures and read by every conversion helper, so Validate
 * and the geometry conversions depend on ExportFeatures having run first. StyleBuilder.BuildStyles
 * must run before any style lookup, because it creates the StyleMap and symbol catalogs that
 * GetStyleUrl reads and extends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Configurator;
using SoldeVik.TelroDor.Configurator.Configs;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.UI.ViewModels;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Layouts;
using ArcGIS.Desktop.Mapping;
using MapFrame = ArcGIS.Desktop.Layouts.MapFrame;
using FieldType = ArcGIS.Core.Data.FieldType;
using DataFieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal;

internal sealed partial class KmlFeatureExporter
{
    private const string _kLabelsFolderName = "Labels";
    /// <summary>
    /// Fallback image size in pixels, used by ExportAsync when the extent's width or height
    /// truncates to zero.
    /// </summary>
    private const int _kImageSize = 1024;

    /// <summary>
    /// Export settings read throughout: Options for behaviour flags, Layout for altitude,
    /// Resolution for label placement and Destination for time fields.
    /// </summary>
    private readonly ExportOptions2 _params;
    /// <summary>
    /// Altitude settings for the current ExportFeatures call. Null means no altitude; an
    /// AltitudeType of FIELD makes each placemark read its altitude from the feature.
    /// </summary>
    private AltitudeOptions? _overrideAltitudeParams;
    /// <summary>
    /// Selection in its own spatial reference. It filters the row queries and decides, by its
    /// geometry type, whether the clip geometry must be turned into a polygon.
    /// </summary>
    private readonly Geometry _selectionGeometry;
    /// <summary>
    /// The selection projected to WGS 84, used as the clip geometry in OnGeometry when UseBound is
    /// set.
    /// </summary>
    private Geometry? _selectionWgs84;
    /// <summary>
    /// True when the source spatial reference equals WGS 84, in which case geometries are not
    /// projected.
    /// </summary>
    private bool _isWgs84Cs;
    /// <summary>
    /// Source-to-WGS 84 transformation, created in ExportFeatures only when the source is not
    /// already WGS 84.
    /// </summary>
    private ProjectionTransformation? _exportToWgs84ProjTrans;
    /// <summary>
    /// Replaced on each ExportFeatures call. Every Convert method reads its altitude, altitude
    /// mode, extrude, offset, scale and unit, so it must be set up before any geometry is
    /// converted.
    /// </summary>
    private PointKmlConverter _pointConverter = null!;

    /// <summary>
    /// EPSG 4326, the geographic WGS 84 system in which KML coordinates are expressed.
    /// </summary>
    private readonly SpatialReference _wgs84 = SpatialReferenceBuilder.CreateSpatialReference(4326);

    /// <summary>
    /// Both arguments are required and throw ArgumentNullException when null. The projection and
    /// altitude fields keep their defaults until ExportFeatures runs.
    /// </summary>
    internal KmlFeatureExporter(ExportOptions2 pars, Geometry selectionGeometry)
    {
        Logger.Debug(StringResourceDecoder.Decrypt("", 59336));

        _params = pars ?? throw new ArgumentNullException(nameof(pars));
        _selectionGeometry = selectionGeometry ?? throw new ArgumentNullException(nameof(selectionGeometry));

        Logger.Debug(StringResourceDecoder.Decrypt("", 60351));
    }

    /// <summary>
    /// Fails only when the source is not WGS 84 and no transformation to WGS 84 was created. Before
    /// ExportFeatures runs, both fields are still at their defaults, so a call at that point
    /// returns false with the message.
    /// </summary>
    public bool Validate(out string badCrsMsg)
    {
        Logger.Debug(StringResourceDecoder.Decrypt("", 63088));

        badCrsMsg = string.Empty;

        if (!_isWgs84Cs && _exportToWgs84ProjTrans is null)
        {
            // The message is filled with the selection's spatial reference name and the WGS 84
            // name, each replaced by an empty string when missing.
            badCrsMsg = string.Format(Tools.Properties.Resources.KmlNotSupportedCrs, _selectionGeometry?.SpatialReference?.Name ?? string.Empty, _wgs84?.Name ?? string.Empty);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Keeps only visible fields, in the order the source returns them, and pairs each with its
    /// index from FindField; that index is later used as feature[f.Index]. Fields for which
    /// CreateNamedField returns null are dropped.
    /// </summary>
    private static NamedIndexItem[] GetFields(FeatureSource source)
    {
        return source.GetFields()
                     .Where(fi => fi.IsVisible)
                     .Select(fi => GeometryConversion.CreateNamedField(fi.Name, fi.FieldType.ToArcGisFieldType(), source.FindField(fi.Name)))
                     .Where(fd => fd is not null)
                     .ToArray();
    }

    /// <summary>
    /// Export and render features to KML.
    /// </summary>
    internal PlacemarkSet ExportFeatures(FeatureSource source, StyleBuilder styles, string schemaUrl, ICancelTracker cancelTracker)
    {
        // A new converter per call, so altitude settings from an earlier source don't carry over.
        _pointConverter = new PointKmlConverter();

        FeatureLayer? layer = source.FeatureLayer;
        var layerDefinition = layer?.GetDefinition() as CIMFeatureLayer;

        // LAYER takes the elevation settings from the layer definition but keeps Extrude from
        // Layout; NO_ALTITUDE clears them; any other type uses Layout as it is.
        KmlAltitudeType altitudeType = _params.Options.AltitudeType;
        if (altitudeType == KmlAltitudeType.LAYER)
        {
            _overrideAltitudeParams = GetLayerAltitude(layerDefinition);
            _overrideAltitudeParams!.Extrude = _params.Layout.Extrude;
        }
        else if (altitudeType == KmlAltitudeType.NO_ALTITUDE)
        {
            _overrideAltitudeParams = null;
        }
        else
        {
            _overrideAltitudeParams = _params.Layout;
        }

        // The converter only gets a constant altitude for VALUE. FIELD altitudes are set per
        // feature in the Create*Placemark methods, just before each geometry is converted.
        if (_overrideAltitudeParams is not null)
        {
            Unit unit = _overrideAltitudeParams.AltitudeUnit;

            if (altitudeType == KmlAltitudeType.VALUE)
            {
                // The configured altitude value and its unit are passed through
                // InstanceHolder1992.edvs before being stored on the converter.
                _pointConverter.Altitude = InstanceHolder1992.edvs(unit, _overrideAltitudeParams.AltitudeValue);
            }

            _pointConverter.AltitudeMode = _overrideAltitudeParams.AltitudeMode;
            _pointConverter.ElevationOffset = _overrideAltitudeParams.OffsetInMeters;
            _pointConverter.Extrude = _overrideAltitudeParams.Extrude;
            _pointConverter.ElevationScale = _overrideAltitudeParams.Exaggeration;
            _pointConverter.LengthUnit = unit;
        }
        else
        {
            // Without altitude settings, only the altitude is set to 0; the other converter
            // settings keep the defaults of the fresh converter.
            _pointConverter.Altitude = 0d;
        }

        SpatialReference sc = source.SpatialReference;

        // This comparison decides whether OnGeometry projects each geometry.
        _isWgs84Cs = SpatialReference.AreEqual(sc, _wgs84);

        if (!_isWgs84Cs)
        {
            _exportToWgs84ProjTrans = ProjectionTransformation.Create(sc, _wgs84, (Envelope)null);
        }

        // The selection is projected once here, so OnGeometry can clip every feature against it in
        // WGS 84 without projecting it again.
        if (_selectionGeometry is not null)
        {
            _selectionWgs84 = _selectionGeometry;

            if (_exportToWgs84ProjTrans is not null)
            {
                _selectionWgs84 = GeometryEngine.Instance.ProjectEx(_selectionWgs84, _exportToWgs84ProjTrans);
            }
            else
            {
                _selectionWgs84 = GeometryEngine.Instance.Project(_selectionWgs84, _wgs84);
            }
        }

        // The top-level result: the labels folder first when it is created, then one folder per
        // group, or loose placemarks, in group order. labelPlacemarks collects every label
        // placemark, whether or not a labels folder exists.
        var exportWithFolders = new List<KmlFeature>();
        var labelPlacemarks = new List<KmlFeature>();

        string layerName = source.Name;

        cancelTracker.Message = string.Format(Tools.Properties.Resources.KmlExportProgress, layerName, cancelTracker.Position, cancelTracker.MaxRange);

        // With CreateFoldersByField, the constructor already queries the distinct group values;
        // the cursors themselves are opened only when the rows are enumerated.
        var rows = new FeatureRowEnumerable(_params.Options, source, _selectionGeometry!);

        KmlFolder? labelsFolder = null;
        PlacementOptions? placement = _params.Resolution;

        // A separate labels folder is made only when labels are on and label placement is
        // Ascending. With folders by field, the groups are enumerated once here so their texts can
        // be appended to the folder name, which is cut at 255 characters.
        if (placement is not null && _params.Options.CreateLabels && placement.Location == SortDirectionKind.Ascending)
        {
            string labelsFolderName = StringResourceDecoder.Decrypt("", 60564);

            if (_params.Options.CreateFoldersByField)
            {
                labelsFolderName = AppendValues(labelsFolderName, rows.OfType<FeatureRowEnumerable.LabelRow>().Select(r => r.Text), 255, null);
            }

            labelsFolder = new KmlFolder { Name = labelsFolderName };
            exportWithFolders.Add(labelsFolder);
        }

        // Computed once per source and reused for every feature's extended data and label
        // placemark.
        NamedIndexItem[] fields = GetFields(source);

        // Each row is one group: either a single group for all features or a null-value group
        // followed by one group per distinct value.
        foreach (FeatureRowEnumerable.LabelRow row in rows)
        {
            RowCursor? rc = row.Cursor;

            if (rc is null)
            {
                continue;
            }

            try
            {
                var placemarks = new List<KmlFeature>();

                // A current row that is not a Feature ends the group early.
                while (rc.MoveNext())
                {
                    if (rc.Current is not Feature feature)
                    {
                        break;
                    }

                    // Cancellation is checked per feature; the exception leaves through the
                    // finally block, which still disposes the cursor.
                    cancelTracker.ThrowIfCancellationRequested();

                    // The label classes are filtered lazily, and each enumeration runs one query
                    // per label class, so every later Any or First call on this sequence queries
                    // again.
                    IEnumerable<CIMLabelClass>? labelClasses = StyleBuilder.GetLabelClasses(layer, feature);

                    KmlFeature? placemark = CreateGeometryPlacemark(source, feature, schemaUrl, labelClasses, fields);

                    if (placemark is not null)
                    {
                        // Any exception while styling drops this placemark: it is not added to the
                        // list, but progress still advances.
                        try
                        {
                            string styleUrl = GetStyleUrl(styles, layerDefinition, feature, labelClasses);

                            // The style URL is the style id prefixed with a fixed string from
                            // StringResourceDecoder; the same prefix is used for the label
                            // placemark.
                            placemark.StyleUrl = StringResourceDecoder.Decrypt("", 63117) + styleUrl;

                            // ByValue means labels come from the layer's label classes rather than
                            // from a chosen field.
                            bool showLayerLabels = _params.Options.CreateLabels && _params.Options.LabelingType == SortBy.ByValue;

                            styles.StyleMap.TryGetValue(styleUrl, out StyleSelector? selector);

                            Style? style = selector is not null ? selector.GetNormalStyle() : null;

                            // Adds a label style per placemark, built from the first matching
                            // label class, when labels come from the layer and the shared style
                            // has none.
                            if (showLayerLabels && style is not null && style.LabelStyle is null && labelClasses is not null && labelClasses.Any())
                            {
                                var labelStyle = new Style { LabelStyle = styles.CreateTextStyle(labelClasses.First()) };

                                placemark.Fields ??= new List<StyleSelector>();
                                placemark.Fields.Add(labelStyle);
                            }

                            GeometryType geometryType = source.GetGeometryType();

                            // For Descending placement on non-point geometry, AddLabelPoint adds a
                            // point to the geometry; setting the icon scale to 0 hides its icon so
                            // only the label shows. This changes the shared style object in
                            // StyleMap, so it applies to every placemark using that style.
                            if (style is not null && placement is not null && _params.Options.CreateLabels && placement.Location == SortDirectionKind.Descending
                                && geometryType != GeometryType.Point && geometryType != GeometryType.Multipoint)
                            {
                                KmlIconStyle? iconStyle = style.IconStyle;

                                if (iconStyle is null)
                                {
                                    style.IconStyle = iconStyle = new KmlIconStyle();
                                }

                                iconStyle.Scale = 0f;
                            }

                            // Null when no time fields apply, so the placemark then has no time
                            // element.
                            placemark.Point = GetTimePrimitive(source, feature);

                            placemarks.Add(placemark);

                            // The label placemark uses the label point of the unprojected shape;
                            // OnGeometry then projects and clips it like any other geometry.
                            KmlFeature? labelPlacemark = CreateLabelPlacemark(source, feature, schemaUrl, labelClasses, fields);

                            if (labelPlacemark is not null)
                            {
                                labelPlacemark.StyleUrl = StringResourceDecoder.Decrypt("", 63117) + styleUrl;
                                labelPlacemarks.Add(labelPlacemark);

                                labelsFolder?.AddPlacemark(labelPlacemark);
                            }
                        }
                        catch
                        {
                        }
                    }

                    cancelTracker.Step();
                    cancelTracker.Message = string.Format(Tools.Properties.Resources.KmlExportProgress, layerName, cancelTracker.Position, cancelTracker.MaxRange);
                }

                // Groups that produced no placemarks create no folder, so an empty null-value
                // group leaves no trace.
                if (placemarks.Count > 0)
                {
                    if (_params.Options.CreateFoldersByField)
                    {
                        var groupFolder = new KmlFolder { Name = row.Text };
                        groupFolder.AddPlacemarks(placemarks);
                        exportWithFolders.Add(groupFolder);
                        // Skips the AddRange below, so grouped placemarks appear only inside their
                        // folder.
                        continue;
                    }

                    exportWithFolders.AddRange(placemarks);
                }
            }
            finally
            {
                // The cursor belongs to the row; clearing it stops a later reader from using a
                // disposed cursor.
                rc.Dispose();
                row.Cursor = null;
            }
        }

        // Primary holds the folders and placemarks for the document; Secondary holds the label
        // placemarks, which are also inside the labels folder when one was created.
        return new PlacemarkSet(exportWithFolders, labelPlacemarks);
    }

    /// <summary>
    /// The symbol starts as the first label class's text symbol and is replaced by the renderer's
    /// symbol for this feature when one is found. An equal symbol (by JSON) already in
    /// DefaultSymbols reuses its key; otherwise a new style is created; with no symbol at all, the
    /// current default style id is returned. For example, with a simple renderer, the first feature
    /// creates the style and every later feature finds the same key.
    /// </summary>
    private static string GetStyleUrl(StyleBuilder styles, CIMFeatureLayer? layerDefinition, Feature feature, IEnumerable<CIMLabelClass>? labelClasses)
    {
        CIMSymbol? symbol = null;

        if (labelClasses is not null && labelClasses.Any())
        {
            symbol = labelClasses.First().TextSymbol.Symbol;
        }

        CIMSymbol? matchingSymbol = GetMatchingSymbol(layerDefinition?.Renderer, feature);

        if (matchingSymbol is not null)
        {
            symbol = matchingSymbol;
        }

        string? styleId = styles.DefaultSymbols.FindKey(symbol);

        if (string.IsNullOrEmpty(styleId) && symbol is not null)
        {
            styleId = styles.GetSymbolStyleUrl(layerDefinition?.SelectionColor, symbol);
        }

        if (string.IsNullOrEmpty(styleId))
        {
            styleId = styles.GetStyleId();
        }

        return styleId;
    }

    /// <summary>
    /// Picks the symbol the renderer would draw for this feature. Representation and simple
    /// renderers ignore the feature; class-breaks and unique-value renderers read its field values;
    /// any other renderer type yields null.
    /// </summary>
    private static CIMSymbol? GetMatchingSymbol(CIMRenderer? renderer, Feature feature)
    {
        if (renderer is null)
        {
            return null;
        }

        if (renderer is CIMRepresentationRenderer representationRenderer)
        {
            CIMSymbol? representationSymbol = StyleBuilder.GetRepresentationSymbol(representationRenderer);

            if (representationSymbol is null)
            {
                return null;
            }

            return representationSymbol;
        }

        if (renderer is CIMSimpleRenderer simpleRenderer)
        {
            return simpleRenderer.Symbol.Symbol;
        }

        if (renderer is CIMClassBreaksRendererBase classBreaksRenderer)
        {
            int fieldIndex = feature.FindField(classBreaksRenderer.Field);
            // The class-break field value is converted to double, so the field must hold a numeric
            // value.
            double breakValue = Convert.ToDouble(feature[fieldIndex]);

            CIMClassBreak[] breaks = classBreaksRenderer.Breaks;
            int breakCount = breaks.Length;

            // Symbols of class breaks are matched in reverse order unless shown ascending.
            Tuple<double, CIMSymbol>[] symbolsLookup = classBreaksRenderer.ShowInAscendingOrder
                ? breaks.Select(cb => Tuple.Create(cb.UpperBound, cb.Symbol.Symbol)).ToArray()
                : breaks.Select((cb, i) => Tuple.Create(cb.UpperBound, breaks[breakCount - i - 1].Symbol.Symbol)).ToArray();

            // The first entry whose upper bound is at least the value wins, else the last entry.
            // With bounds 10, 20, 30, a value of 15 picks the second entry and 35 picks the last.
            // When not ascending, the entry with bound 10 carries the third break's symbol.
            Tuple<double, CIMSymbol>? matchingBreak = symbolsLookup
                .Where(cb => breakValue <= cb.Item1)
                .DefaultIfEmpty(symbolsLookup[symbolsLookup.Length - 1])
                .FirstOrDefault();

            if (matchingBreak is null)
            {
                return null;
            }

            return matchingBreak.Item2;
        }

        if (renderer is not CIMUniqueValueRenderer uvr)
        {
            return null;
        }

        if (uvr.Fields.Length != 0)
        {
            try
            {
                IReadOnlyList<Field> featureFields = feature.GetFields();

                // Each renderer field's value is turned into an invariant-culture string, with
                // null replaced by a fixed string, so it can be compared with the class values,
                // which are strings.
                string[] fieldValues = uvr.Fields.Select(fieldName =>
                {
                    int index = feature.FindField(fieldName);
                    Field field = featureFields[index];

                    return Convert.ToString(feature[index], CultureInfo.InvariantCulture) ?? StringResourceDecoder.Decrypt("", 58874);
                }).ToArray();

                CIMUniqueValueGroup[] groups = uvr.Groups;

                // Groups are searched in order, and the first class that has a value whose field
                // values match this list, in the same order, supplies the symbol.
                for (int i = 0; i < groups.Length; i++)
                {
                    CIMUniqueValueClass? matchingClass = groups[i].Classes.FirstOrDefault(c => c.Values.Any(v => v.FieldValues.SequenceEqual(fieldValues)));

                    CIMSymbol? symbol = matchingClass is null ? null : matchingClass.Symbol.Symbol;

                    if (symbol is not null)
                    {
                        return symbol;
                    }
                }
            }
            catch
            {
            }
        }

        // Without a match, the default symbol is used when enabled; otherwise the first class of
        // the first group, or null when the renderer has no groups or classes.
        if (uvr.UseDefaultSymbol)
        {
            return uvr.DefaultSymbol.Symbol;
        }

        CIMUniqueValueGroup? firstGroup = uvr.Groups.FirstOrDefault();

        if (firstGroup is null)
        {
            return null;
        }

        CIMUniqueValueClass? firstClass = firstGroup.Classes.FirstOrDefault();

        if (firstClass is null)
        {
            return null;
        }

        return firstClass.Symbol.Symbol;
    }

    /// <summary>
    /// Builds altitude settings from a layer definition. The offset goes through
    /// InstanceHolder1992.edvs with the layer's vertical unit (meters when there are no 3D
    /// properties), and exaggeration defaults to 1. Layers that are not basic feature layers get
    /// only the offset and unit.
    /// </summary>
    private static AltitudeOptions? GetLayerAltitude(CIMBaseLayer? layer)
    {
        if (layer is null)
        {
            return null;
        }

        CIMLayerElevationSurface surface = layer.LayerElevation;
        double offset = surface.OffsetZ;

        CIM3DLayerProperties? properties3D = layer.Layer3DProperties;
        double exaggeration = properties3D is null ? 1d : properties3D.VerticalExaggeration;
        Unit unit = properties3D?.VerticalUnit ?? LinearUnit.Meters;

        var altitude = new AltitudeOptions
        {
            OffsetInMeters = InstanceHolder1992.edvs(unit, offset),
            AltitudeUnit = unit
        };

        if (layer is not CIMBasicFeatureLayer featureLayer)
        {
            return altitude;
        }

        string expression = featureLayer.FeatureElevationExpression;
        CIMExpressionInfo? expressionInfo = featureLayer.FeatureElevationExpressionInfo;
        KmlAltitudeType altitudeType = KmlAltitudeType.NO_ALTITUDE;

        // The expression is classified in order: equal to a fixed string gives Z_COORDINATE, a
        // positive number gives VALUE, else a field name parsed from it gives FIELD. A number of 0
        // or less, or an unparsable expression, leaves NO_ALTITUDE; for example "12.5" gives VALUE
        // 12.5 and "0" gives NO_ALTITUDE.
        if (!string.IsNullOrEmpty(expression))
        {
            if (string.Equals(expression, StringResourceDecoder.Decrypt("", 59806)))
            {
                altitudeType = KmlAltitudeType.Z_COORDINATE;
            }
            else if (double.TryParse(expression, NumberStyles.Any, CultureInfo.InvariantCulture, out double value))
            {
                if (value > 0d)
                {
                    altitude.AltitudeValue = value;
                    altitudeType = KmlAltitudeType.VALUE;
                }
            }
            else
            {
                string fieldName = ExpressionParser.GetFieldName(expression);

                if (!string.IsNullOrEmpty(fieldName))
                {
                    altitude.AltitudeField = fieldName;
                    altitudeType = KmlAltitudeType.FIELD;
                }
            }
        }
        else if (expressionInfo is not null)
        {
            string infoExpression = expressionInfo.Expression;

            if (double.TryParse(infoExpression, NumberStyles.Any, CultureInfo.InvariantCulture, out double value))
            {
                if (value > 0d)
                {
                    altitude.AltitudeValue = value;
                    altitudeType = KmlAltitudeType.VALUE;
                }
            }
            else
            {
                string fieldName = ExpressionParser.GetArcadeFieldName(infoExpression);

                if (!string.IsNullOrEmpty(fieldName))
                {
                    altitude.AltitudeField = fieldName;
                    altitudeType = KmlAltitudeType.FIELD;
                }
            }
        }

        // Absolute when the layer has no elevation surface, relative to ground when it has one.
        SoldeVik.KML.AltitudeMode altitudeMode = string.IsNullOrEmpty(surface.ElevationSurfaceLayerURI)
            ? SoldeVik.KML.AltitudeMode.Absolute
            : SoldeVik.KML.AltitudeMode.RelativeToGround;

        // With no altitude source and no offset, features are clamped to the ground, whatever the
        // surface.
        if (altitudeType == KmlAltitudeType.NO_ALTITUDE && offset == 0d)
        {
            altitudeMode = SoldeVik.KML.AltitudeMode.ClampToGround;
        }

        altitude.Exaggeration = exaggeration;
        altitude.AltitudeMode = altitudeMode;
        altitude.AltitudeType = altitudeType;

        return altitude;
    }

    /// <summary>
    /// Renders the layer to an image and adds a GroundOverlay covering it. It returns an empty
    /// string when the layer extent is empty, when it does not overlap the export extent, or when
    /// the output path is rejected; otherwise it returns the full image path.
    /// </summary>
    public async Task<string> ExportAsync(Layer layer, Geometry extent, ExportOptions2 options, string relativeFolder, List<KmlFeature> features, ICancelTracker cancelTracker)
    {
        Envelope layerExtent = layer.QueryExtent(false);

        if (layerExtent is null || layerExtent.IsEmpty)
        {
            return string.Empty;
        }

        // Both extents are projected to WGS 84 before intersecting, so the overlay box below is in
        // degrees.
        var imageExtent = (Envelope)layerExtent.Clone();
        imageExtent = (Envelope)GeometryEngine.Instance.Project(imageExtent, _wgs84);

        var exportExtent = (Envelope)extent.Clone();
        exportExtent = (Envelope)GeometryEngine.Instance.Project(exportExtent, _wgs84);

        imageExtent = imageExtent.Intersection(exportExtent);

        if (imageExtent.IsEmpty)
        {
            return string.Empty;
        }

        KmlImgFormat imageFormat = options.Options.ImageFormat;
        ExportFormat? exportFormat = null;

        if (imageFormat == KmlImgFormat.Png)
        {
            exportFormat = new PNGFormat();
        }
        else if (imageFormat == KmlImgFormat.Jpeg)
        {
            exportFormat = new JPEGFormat();
        }

        string directory = Path.GetDirectoryName(options.ExportName)!;
        // The extension is the format name in lower case, for example ".png" or ".jpeg", and the
        // name is made unique in the export directory.
        string imageFileName = GetUniqueFileName(directory, layer.Name, "." + imageFormat.ToString().ToLowerInvariant());

        exportFormat!.OutputFileName = Path.Combine(directory, imageFileName);

        if (!exportFormat.ValidateOutputFilePath())
        {
            return string.Empty;
        }

        double west = imageExtent.XMin;
        double east = imageExtent.XMax;
        double south = imageExtent.YMin;
        double north = imageExtent.YMax;

        // Pixel sizes start from the truncated degree spans, which for small extents are 0 and
        // fall back to 1024. For a span of 0.5 by 0.25 degrees, both become 1024, then the ratio
        // 0.5 sets the height to 512, giving 1024 by 512.
        int width = (int)(east - west);
        if (width == 0)
        {
            width = _kImageSize;
        }

        int height = (int)(north - south);
        if (height == 0)
        {
            height = _kImageSize;
        }

        // The longer side keeps its size and the other is scaled by the height-to-width ratio; a
        // zero-width extent skips this step.
        if (east - west != 0d)
        {
            double ratio = (north - south) / (east - west);

            if (ratio < 1d)
            {
                height = (int)(width * ratio);
            }
            else
            {
                width = (int)(height / ratio);
            }
        }

        exportFormat.Height = height;
        exportFormat.Width = width;

        bool exported = false;

        // The image comes from the first layout element whose name equals the layer name.
        MapFrame? mapFrame = FindMapFrame(Project.Current, layer.Name);

        if (mapFrame is not null)
        {
            exported = true;
            mapFrame.Export(exportFormat);
        }

        if (!exported)
        {
            await Project.CreateAsync(null);
            ItemFactory.Instance.Create(layer.URI, ItemFactory.ItemType.PathItem);
        }

        // The overlay refers to the image by the relative folder plus file name, while the method
        // returns the full output path.
        if (!string.IsNullOrEmpty(relativeFolder))
        {
            imageFileName = Path.Combine(relativeFolder, imageFileName);
        }

        var overlay = new GroundOverlay { Name = layer.Name };
        overlay.Icon = new Icon { Href = imageFileName };
        overlay.DrawOrder = 0;
        overlay.Box = new LatLonBox
        {
            North = north,
            South = south,
            East = east,
            West = west
        };

        features.Add(overlay);

        return exportFormat.OutputFileName;
    }

    /// <summary>
    /// Returns the first MapFrame named after the layer across the project's layouts, or null. The
    /// loop stops at the first null item.
    /// </summary>
    public static MapFrame? FindMapFrame(Project project, string name)
    {
        foreach (LayoutProjectItem item in project.GetItems<LayoutProjectItem>())
        {
            if (item is null)
            {
                break;
            }

            if (item.GetLayout().FindElement(name) is MapFrame mapFrame)
            {
                return mapFrame;
            }
        }

        return null;
    }

    // A placemark is named by the label field, else by the field the first label class shows; without either it has no name.
    private string? GetPlacemarkName(FeatureSource source, Feature feature, IEnumerable<CIMLabelClass>? labelClasses)
    {
        // An explicit label field is used only when labels are on and set to ByField; otherwise
        // the field comes from the first label class's expression.
        string? fieldName = _params.Options.CreateLabels && _params.Options.LabelingType == SortBy.ByField ? _params.Options.LabelField : null;
        string? expression = labelClasses?.FirstOrDefault()?.Expression;

        if (string.IsNullOrEmpty(fieldName) && expression is not null)
        {
            fieldName = ExpressionParser.GetFieldName(expression);
        }

        int index = string.IsNullOrEmpty(fieldName) ? -1 : feature.FindField(fieldName);

        // A field that can't be found gives index -1 and so no name; a found value is converted
        // with the invariant culture.
        return index >= 0 ? Convert.ToString(feature[index], CultureInfo.InvariantCulture) : null;
    }

    // The text followed by the values, separated by commas (or the separator given), cut at the maximum length.
    private static string AppendValues(string text, IEnumerable<string> values, int maxLength, string? separator)
    {
        // Empty values are dropped before joining. AppendValues("A", ["x", "", "y"], 255, null)
        // gives "A, x, y", and with a maximum of 4 it gives "A, x".
        string result = string.Join(separator ?? ", ", new[] { text }.Concat(values.Where(v => !string.IsNullOrEmpty(v))));

        return result.Length > maxLength ? result.Substring(0, maxLength) : result;
    }

    /// <summary>
    /// Tries the plain name first, then appends 0, 1, 2 and so on with no separator: if "roads.png"
    /// exists, "roads0.png" is tried next. Only the file name is returned.
    /// </summary>
    private static string GetUniqueFileName(string directory, string name, string extension)
    {
        string path = Path.Combine(directory, name + extension);
        int index = 0;

        while (File.Exists(path))
        {
            path = Path.Combine(directory, string.Concat(name, index.ToString(), extension));
            index++;
        }

        return Path.GetFileName(path);
    }

    /// <summary>
    /// Requires _overrideAltitudeParams; callers only call it for the FIELD type. A null or DBNull
    /// value gives 0, any other value is converted to double and passed through
    /// InstanceHolder1992.edvs with the altitude unit.
    /// </summary>
    private double GetAltitude(Feature feature)
    {
        string fieldName = _overrideAltitudeParams!.AltitudeField;

        int index = feature.FindField(fieldName);
        object value = feature[index];

        if (value is null or DBNull)
        {
            return 0d;
        }

        double altitude = Convert.ToDouble(value);

        return InstanceHolder1992.edvs(_overrideAltitudeParams.AltitudeUnit, altitude);
    }

    /// <summary>
    /// Returns null when no label point can be found. The per-feature altitude is set on the shared
    /// converter before OnGeometry, because conversion reads it.
    /// </summary>
    private KmlFeature? CreateLabelPlacemark(FeatureSource source, Feature feature, string schemaUrl, IEnumerable<CIMLabelClass>? labelClasses, NamedIndexItem[] fields)
    {
        var placemark = new KmlPlacemark { Name = GetPlacemarkName(source, feature, labelClasses) };

        Geometry shape = feature.GetShape();
        MapPoint? labelPoint = GetLabelPoint(shape);

        if (labelPoint is null || labelPoint.IsEmpty)
        {
            return null;
        }

        if (_overrideAltitudeParams is not null && _overrideAltitudeParams.AltitudeType == KmlAltitudeType.FIELD)
        {
            _pointConverter.Altitude = GetAltitude(feature);
        }

        placemark.Geometry = OnGeometry(labelPoint);

        // The attribute values use the same field list as the geometry placemark, so both
        // placemarks carry identical extended data.
        object[] values = fields.Select(f => feature[f.Index]).ToArray();

        placemark.ExtendedData = GeometryConversion.BuildFeatureRow(fields, values, schemaUrl);
        placemark.Description = string.Empty;

        return placemark;
    }

    /// <summary>
    /// Resolves start and end field indexes from the time settings. Only a start index gives a time
    /// stamp; both give a time span, even when the values format to null. Any exception yields
    /// null, so time problems never stop a placemark.
    /// </summary>
    private KmlTimePrimitive? GetTimePrimitive(FeatureSource source, Feature feature)
    {
        try
        {
            int startIndex = -1;
            int endIndex = -1;

            TimeOptions timeOptions = _params.Destination;

            switch (timeOptions.Type)
            {
                // Layer time needs a feature layer whose table has time enabled and a time table
                // definition; any missing piece leaves the indexes at -1 and so no time.
                case KmlTimeType.TIME_BY_LAYER:
                    {
                        FeatureLayer? layer = source.FeatureLayer;

                        if (layer is null)
                        {
                            break;
                        }

                        CIMFeatureTable? table = (layer.GetDefinition() as CIMBasicFeatureLayer)?.FeatureTable;

                        if (table is null)
                        {
                            break;
                        }

                        CIMTimeDataDefinition? timeDefinition = table.TimeDataDefinition;

                        if (timeDefinition is null || !timeDefinition.EnableTime)
                        {
                            break;
                        }

                        CIMTimeTableDefinition? timeFields = table.TimeTableDefinition;

                        if (timeFields is null)
                        {
                            break;
                        }

                        startIndex = source.FindField(timeFields.StartTimeField);
                        endIndex = source.FindField(timeFields.EndTimeField);
                        break;
                    }

                case KmlTimeType.ONE_TIME_FIELD:
                    startIndex = source.FindField(timeOptions.BeginValue);
                    break;

                case KmlTimeType.TWO_TIME_FIELDS:
                    startIndex = source.FindField(timeOptions.BeginValue);
                    endIndex = source.FindField(timeOptions.EndValue);
                    break;
            }

            if (startIndex < 0)
            {
                return null;
            }

            if (endIndex >= 0)
            {
                var timeSpan = new KmlTimeSpan();
                timeSpan.Begin = KmlTimePrimitive.FormatValue(feature[startIndex]);
                timeSpan.End = KmlTimePrimitive.FormatValue(feature[endIndex]);
                return timeSpan;
            }

            string? when = KmlTimePrimitive.FormatValue(feature[startIndex]);

            if (when is null)
            {
                return null;
            }

            return new KmlTimeStamp { When = when };
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Attributes and name are set before the shape is checked, so a feature with a null or empty
    /// shape still gives a placemark with data but no geometry; this method never returns null.
    /// </summary>
    private KmlFeature CreateGeometryPlacemark(FeatureSource source, Feature feature, string schemaUrl, IEnumerable<CIMLabelClass>? labelClasses, NamedIndexItem[] fields)
    {
        object[] values = fields.Select(f => feature[f.Index]).ToArray();

        var placemark = new KmlPlacemark { Name = GetPlacemarkName(source, feature, labelClasses) };
        placemark.Description = string.Empty;
        placemark.ExtendedData = GeometryConversion.BuildFeatureRow(fields, values, schemaUrl);

        Geometry shape = feature.GetShape();

        if (shape is null || shape.IsEmpty)
        {
            return placemark;
        }

        // As in CreateLabelPlacemark, the field altitude must be on the converter before the
        // geometry is converted.
        if (_overrideAltitudeParams is not null && _overrideAltitudeParams.AltitudeType == KmlAltitudeType.FIELD)
        {
            _pointConverter.Altitude = GetAltitude(feature);
        }

        placemark.Geometry = OnGeometry(shape);

        return placemark;
    }

    /// <summary>
    /// Works on a copy: projects to WGS 84 when needed, clips to the selection when UseBound is
    /// set, simplifies, then converts by geometry type. Types other than point, multipoint,
    /// polyline, polygon and multipatch give null.
    /// </summary>
    private KmlGeometry? OnGeometry(Geometry geometry)
    {
        Geometry? projected = geometry?.Clone();

        if (projected is not null && !_isWgs84Cs && _wgs84 is not null)
        {
            if (_exportToWgs84ProjTrans is not null)
            {
                projected = GeometryEngine.Instance.ProjectEx(projected, _exportToWgs84ProjTrans);
            }
            else
            {
                projected = GeometryEngine.Instance.Project(projected, _wgs84);
            }
        }

        if (_selectionWgs84 is not null && _params.Options.UseBound)
        {
            try
            {
                Geometry clipGeometry = _selectionWgs84;

                // An envelope selection is turned into a polygon before intersecting; the result
                // keeps the dimension of the feature geometry, so lines stay lines.
                if (_selectionGeometry.GeometryType == GeometryType.Envelope)
                {
                    clipGeometry = PolygonBuilderEx.CreatePolygon((Envelope)_selectionWgs84, null);
                }

                projected = GeometryEngine.Instance.Intersection(clipGeometry, projected, projected!.GetDimensionType());
            }
            catch (COMException)
            {
            }
            catch (NotImplementedException)
            {
            }
        }

        projected = projected is null ? null : GeometryExtensions5.SimplifyAsFeature(projected, true);

        KmlGeometry? kmlGeometry = projected switch
        {
            MapPoint point => ConvertPoint(point),
            Multipoint multipoint => ConvertMultipoint(multipoint),
            Polyline polyline => ConvertPolyline(polyline),
            Polygon polygon => ConvertPolygon(polygon),
            Multipatch multipatch => ConvertMultipatch(multipatch),
            _ => null
        };

        // May add a label point beside the converted geometry, based on the label settings.
        return AddLabelPoint(projected, kmlGeometry);
    }

    /// <summary>
    /// Coordinates come from the shared converter, so they carry its altitude settings.
    /// </summary>
    private KmlGeometry? ConvertPoint(MapPoint point)
    {
        if (point is null || point.IsEmpty)
        {
            return null;
        }

        var kmlPoint = new Point2();
        kmlPoint.Coordinate = _pointConverter.ConvertPoint(point);
        kmlPoint.AltitudeMode = _pointConverter.AltitudeMode;
        kmlPoint.IsExtruded = _pointConverter.Extrude;

        return kmlPoint;
    }

    /// <summary>
    /// Always returns a MultiGeometry, even for a single point, unlike polylines and polygons;
    /// points that convert to null are skipped.
    /// </summary>
    private KmlGeometry? ConvertMultipoint(Multipoint multipoint)
    {
        if (multipoint is null || multipoint.IsEmpty)
        {
            return null;
        }

        var geometries = new List<KmlGeometry>(multipoint.PointCount);

        foreach (MapPoint point in multipoint.Points)
        {
            KmlGeometry? kmlPoint = ConvertPoint(point);

            if (kmlPoint is not null)
            {
                geometries.Add(kmlPoint);
            }
        }

        return new MultiGeometry(geometries);
    }

    private KmlGeometry? ConvertPolyline(Polyline polyline)
    {
        if (polyline is null || polyline.IsEmpty)
        {
            return null;
        }

        // Curves are densified first because KML has only straight segments.
        polyline = DensifyGeometry(polyline);

        var geometries = new List<KmlGeometry>(polyline.PartCount);

        AttributeFlags attributes = (polyline.HasZ ? AttributeFlags.HasZ : AttributeFlags.None)
                                    | (polyline.HasM ? AttributeFlags.HasM : AttributeFlags.None);

        // Each part becomes its own polyline, with the original Z and M flags, and then its own
        // LineString; a single part is returned without a MultiGeometry.
        foreach (ReadOnlySegmentCollection part in polyline.Parts)
        {
            Polyline partLine = PolylineBuilderEx.CreatePolyline(part, attributes, polyline.SpatialReference);

            LineString? lineString = ConvertLineString(partLine.Points);

            if (lineString is not null)
            {
                geometries.Add(lineString);
            }
        }

        if (geometries.Count == 0)
        {
            return null;
        }

        if (geometries.Count == 1)
        {
            return geometries[0];
        }

        return new MultiGeometry(geometries);
    }

    private LineString? ConvertLineString(IReadOnlyCollection<MapPoint> points)
    {
        if (points is null || points.Count == 0)
        {
            return null;
        }

        var lineString = new LineString();
        lineString.Coordinates = _pointConverter.ConvertPoints(points);
        lineString.AltitudeMode = _pointConverter.AltitudeMode;
        lineString.IsExtruded = _pointConverter.Extrude;

        return lineString;
    }

    /// <summary>
    /// Each ring is rebuilt as a polygon so its signed area can be read. For rings in the order
    /// outer A, hole h1, outer B, the result is two Polygon3 items, A with h1 as its inner boundary
    /// and B with none, wrapped in a MultiGeometry.
    /// </summary>
    private KmlGeometry? ConvertPolygon(Polygon polygon)
    {
        if (polygon is null || polygon.IsEmpty)
        {
            return null;
        }

        polygon = DensifyGeometry(polygon);

        var geometries = new List<KmlGeometry>();

        AttributeFlags attributes = (polygon.HasZ ? AttributeFlags.HasZ : AttributeFlags.None)
                                    | (polygon.HasM ? AttributeFlags.HasM : AttributeFlags.None);

        foreach (ReadOnlySegmentCollection part in polygon.Parts)
        {
            var kmlPolygon = new Polygon3
            {
                AltitudeMode = _pointConverter.AltitudeMode,
                IsExtruded = _pointConverter.Extrude
            };

            Polygon ring = PolygonBuilderEx.CreatePolygon(part, attributes, polygon.SpatialReference);

            if (ring.Area > 0d)
            {
                CoordinateList coordinates = _pointConverter.ConvertPoints(ring.Points);

                kmlPolygon.OuterBoundary = new LinearRing { Coordinates = coordinates };
                geometries.Add(kmlPolygon);
                continue;
            }

            // Rings with a non-positive area are holes of the preceding outer ring.
            if (geometries.Count > 0)
            {
                CoordinateList holeCoordinates = _pointConverter.ConvertPoints(ring.Points);

                ((Polygon3)geometries.Last()).InnerBoundaries.Add(new LinearRing { Coordinates = holeCoordinates });
            }
        }

        if (geometries.Count == 0)
        {
            return null;
        }

        if (geometries.Count == 1)
        {
            return geometries[0];
        }

        return new MultiGeometry(geometries);
    }

    /// <summary>
    /// Each patch's points are copied from the multipatch point collection by start index and
    /// count, and become the outer boundary of one Polygon3; patches get no inner boundaries.
    /// </summary>
    private KmlGeometry? ConvertMultipatch(Multipatch multipatch)
    {
        if (multipatch is null || multipatch.IsEmpty)
        {
            return null;
        }

        var geometries = new List<KmlGeometry>();

        ReadOnlyPointCollection points = multipatch.Points;
        var patchPoints = new List<MapPoint>();
        ICollection<MapPoint> patchPointCollection = patchPoints;
        int patchCount = multipatch.PatchCount;

        for (int patch = 0; patch < patchCount; patch++)
        {
            int startIndex = multipatch.GetPatchStartPointIndex(patch);
            int pointCount = multipatch.GetPatchPointCount(patch);

            points.Copy(startIndex, pointCount, ref patchPointCollection);

            var kmlPolygon = new Polygon3();
            kmlPolygon.OuterBoundary = new LinearRing { Coordinates = _pointConverter.ConvertPoints(patchPoints) };
            kmlPolygon.AltitudeMode = _pointConverter.AltitudeMode;
            kmlPolygon.IsExtruded = _pointConverter.Extrude;

            geometries.Add(kmlPolygon);
        }

        if (geometries.Count == 0)
        {
            return null;
        }

        if (geometries.Count == 1)
        {
            return geometries[0];
        }

        return new MultiGeometry(geometries);
    }

    /// <summary>
    /// Only geometries with curves are changed: densified with deviation 0, then simplified. On an
    /// exception, the result of the last step that succeeded is returned.
    /// </summary>
    private static T DensifyGeometry<T>(T geometry) where T : Multipart
    {
        if (!geometry.HasCurves)
        {
            return geometry;
        }

        try
        {
            geometry = (T)GeometryEngine.Instance.DensifyByDeviation(geometry, 0d);
            geometry = (T)GeometryEngine.Instance.SimplifyAsFeature(geometry, false);
        }
        catch
        {
        }

        return geometry;
    }

    /// <summary>
    /// Polygons and envelopes use the engine's label point; other types, or a failed label point,
    /// fall back to the centroid. Null when both fail.
    /// </summary>
    private MapPoint? GetLabelPoint(Geometry geometry)
    {
        if (geometry is null || geometry.IsEmpty)
        {
            return null;
        }

        MapPoint? labelPoint = null;

        if (geometry is Polygon || geometry is Envelope)
        {
            try
            {
                labelPoint = GeometryEngine.Instance.LabelPoint(geometry);
            }
            catch
            {
            }
        }

        if (labelPoint is null)
        {
            try
            {
                labelPoint = GeometryEngine.Instance.Centroid(geometry);
            }
            catch
            {
            }
        }

        return labelPoint;
    }

    /// <summary>
    /// Appends a label point only when labels are on, the geometry is not a point and placement is
    /// Descending. A MultiGeometry gets the point added; any other geometry is wrapped first, so a
    /// polygon becomes [Polygon3, Point2].
    /// </summary>
    private KmlGeometry? AddLabelPoint(Geometry? geometry, KmlGeometry? kmlGeometry)
    {
        if (kmlGeometry is null)
        {
            return null;
        }

        if (geometry is null || geometry.IsEmpty)
        {
            return kmlGeometry;
        }

        PlacementOptions placement = _params.Resolution;

        if (!_params.Options.CreateLabels || geometry.GeometryType == GeometryType.Point || placement.Location != SortDirectionKind.Descending)
        {
            return kmlGeometry;
        }

        MapPoint? labelPoint = GetLabelPoint(geometry);

        if (labelPoint is null || labelPoint.IsEmpty)
        {
            return kmlGeometry;
        }

        var kmlPoint = new Point2();
        kmlPoint.Coordinate = _pointConverter.ConvertPoint(labelPoint);
        kmlPoint.AltitudeMode = _pointConverter.AltitudeMode;
        kmlPoint.IsExtruded = _pointConverter.Extrude;

        var multiGeometry = kmlGeometry as MultiGeometry;

        if (multiGeometry is null)
        {
            multiGeometry = new MultiGeometry();
            multiGeometry.Geometries.Add(kmlGeometry);
        }

        multiGeometry.Geometries.Add(kmlPoint);

        return multiGeometry;
    }

    /// <summary>
    /// Holds the two lists passed in; Primary is the document content and Secondary holds the label
    /// placemarks.
    /// </summary>
    internal sealed class PlacemarkSet
    {
        public PlacemarkSet(IList<KmlFeature> primary, IList<KmlFeature> secondary)
        {
            Primary = primary;
            Secondary = secondary;
        }

        public IList<KmlFeature> Primary { get; }

        public IList<KmlFeature> Secondary { get; }
    }

    /// <summary>
    /// Builds KML styles from the layer's symbols. BuildStyles resets the style map and catalogs
    /// and adds the default style; GetSymbolStyleUrl then adds one style per new symbol.
    /// </summary>
    internal class StyleBuilder
    {
        private const string DefaultStyleFormat = "defaultStyle{0}";
        private const string SelectionStyleName = "selectionStyle";
        private const string StyleFormat = "style{0}";
        private const string SelectionStyleFormat = "selectionStyle{0}";

        private readonly ISymbolEditor _symbolEditor;
        /// <summary>
        /// Taken from layer.Transparency through Convert.ToByte and passed to every style built
        /// from a symbol.
        /// </summary>
        private byte _opacity;
        private readonly XslTransformer _transformer;
        /// <summary>
        /// Number of symbol styles added so far. New catalogs use it as their key offset, so after
        /// three styles the next BuildStyles makes keys starting at index 3.
        /// </summary>
        private int _styleCount;
        private BalloonStyle? _balloonStyle;
        private KmlLabelStyle? _labelStyle;
        private Style? _selectionStyle;
        /// <summary>
        /// Starts at -1 so the first AddDefaultStyle uses index 0; GetStyleId formats the current
        /// value.
        /// </summary>
        private int _styleIndex = -1;

        internal SymbolCatalog DefaultSymbols { get; private set; } = null!;

        internal SymbolCatalog SelectionSymbols { get; private set; } = null!;

        internal IDictionary<string, StyleSelector> StyleMap { get; private set; } = null!;

        internal StyleBuilder(ISymbolEditor symbolEditor)
        {
            _symbolEditor = symbolEditor;
            _transformer = new XslTransformer();
        }

        internal static CIMSymbol? GetRepresentationSymbol(CIMRepresentationRenderer renderer)
        {
            return null;
        }

        /// <summary>
        /// Must run before any style lookup. The balloon text comes from the schema transformed by
        /// XslTransformer. Labels: by value with a layer uses the layer's label style; labels on
        /// otherwise use none, leaving room for per-placemark label styles; labels off use a white
        /// label with alpha 0 and scale 0 so names are hidden.
        /// </summary>
        internal void BuildStyles(CIMFeatureLayer? layer, KmlSchema schema, ExportOptions2 options)
        {
            StyleMap = new Dictionary<string, StyleSelector>();
            DefaultSymbols = new SymbolCatalog(StringResourceDecoder.Decrypt("", 58366), _styleCount);
            SelectionSymbols = new SymbolCatalog(StringResourceDecoder.Decrypt("", 58398), _styleCount);

            _opacity = layer is not null ? Convert.ToByte(layer.Transparency) : (byte)0;

            _balloonStyle = new BalloonStyle { Text = _transformer.Transform(schema) };

            bool showLayerLabels = options.Options.CreateLabels && options.Options.LabelingType == SortBy.ByValue;

            if (!showLayerLabels || layer is null)
            {
                if (options.Options.CreateLabels)
                {
                    _labelStyle = null;
                }
                else
                {
                    _labelStyle = new KmlLabelStyle
                    {
                        Color = new ColorStyle.KmlColor { Alpha = 0, Blue = 255, Green = 255, Red = 255 },
                        Scale = 0f
                    };
                }
            }
            else
            {
                _labelStyle = CreateLayerLabelStyle(layer, _opacity);
            }

            // The selection style, when the layer has one, is shared as the highlight style of
            // every selector built later.
            _selectionStyle = layer is not null ? CreateSelectionSymbolStyle(layer) : null;

            if (_selectionStyle is not null)
            {
                _selectionStyle.BalloonStyle = _balloonStyle;
                _selectionStyle.LabelStyle = _labelStyle;
            }

            AddDefaultStyle();
        }

        /// <summary>
        /// Each call advances the index, so every default style gets a new id; with a selection
        /// style, the selector is a normal/highlight style map.
        /// </summary>
        private void AddDefaultStyle()
        {
            _styleIndex++;

            var style = new Style
            {
                BalloonStyle = _balloonStyle,
                LabelStyle = _labelStyle
            };

            StyleSelector selector = CreateStyleSelector(GetStyleId(), style, _selectionStyle);

            StyleMap.Add(selector.Id, selector);
        }

        public string GetStyleId()
        {
            return string.Format(StringResourceDecoder.Decrypt("", 61006), _styleIndex);
        }

        /// <summary>
        /// Creates a key and a style for the symbol, but records the entry and adds the style only
        /// when it has a line, polygon or icon part. The highlight style is the shared selection
        /// style or, failing that, one built with the layer's selection color. The key is returned
        /// in both cases.
        /// </summary>
        public string? GetSymbolStyleUrl(CIMColor? selectionColor, CIMSymbol symbol)
        {
            SymbolCatalog.SymbolEntry entry = DefaultSymbols.CreateSymbolEntry(symbol);
            Style style = CreateSymbolStyle(entry);

            if (style.LineStyle is not null || style.PolyStyle is not null || style.IconStyle is not null)
            {
                DefaultSymbols.AddEntry(entry);

                style.BalloonStyle = _balloonStyle;
                style.LabelStyle = _labelStyle;

                Style? selectionStyle = _selectionStyle ?? CreateSelectionColorStyle(selectionColor, symbol);

                if (selectionStyle is not null)
                {
                    selectionStyle.BalloonStyle = _balloonStyle;
                    selectionStyle.LabelStyle = _labelStyle;
                }

                StyleSelector selector = CreateStyleSelector(entry.Key, style, selectionStyle);

                StyleMap.Add(selector.Id, selector);

                _styleCount++;
            }

            if (entry is null)
            {
                return null;
            }

            return entry.Key;
        }

        /// <summary>
        /// Hidden labels get a text style built from no symbol; no label classes give null;
        /// otherwise the first visible class is used, and when none is visible, CreateTextStyle
        /// gets null and also builds from no symbol.
        /// </summary>
        private KmlLabelStyle? CreateLayerLabelStyle(CIMFeatureLayer layer, byte opacity)
        {
            if (!layer.LabelVisibility)
            {
                return CimSymbolBuilder.CreateTextSymbolReference(null, opacity);
            }

            CIMLabelClass[]? labelClasses = layer.LabelClasses;

            if (labelClasses is null || labelClasses.Length == 0)
            {
                return null;
            }

            return CreateTextStyle(labelClasses.FirstOrDefault(lc => lc.Visibility));
        }

        /// <summary>
        /// Null when the layer does not use a selection symbol or has none; the entry key is a
        /// fixed string from StringResourceDecoder.
        /// </summary>
        private Style? CreateSelectionSymbolStyle(CIMFeatureLayer layer)
        {
            if (!layer.UseSelectionSymbol)
            {
                return null;
            }

            CIMSymbolReference? symbolReference = layer.SelectionSymbol;
            CIMSymbol? symbol = symbolReference is not null ? symbolReference.Symbol : null;

            if (symbol is null)
            {
                return null;
            }

            var entry = new SymbolCatalog.SymbolEntry(symbol, StringResourceDecoder.Decrypt("", 63386));

            return CreateSymbolStyle(entry);
        }

        /// <summary>
        /// Colors the symbol with the selection color and records it in SelectionSymbols, so
        /// selection keys come from their own catalog.
        /// </summary>
        private Style? CreateSelectionColorStyle(CIMColor? selectionColor, CIMSymbol symbol)
        {
            if (selectionColor is null)
            {
                return null;
            }

            CIMSymbol coloredSymbol = ApplyColor(symbol, selectionColor);

            SymbolCatalog.SymbolEntry entry = SelectionSymbols.CreateSymbolEntry(coloredSymbol);
            SelectionSymbols.AddEntry(entry);

            return CreateSymbolStyle(entry);
        }

        /// <summary>
        /// Sets the color on the given symbol object and returns that same object.
        /// </summary>
        private static CIMSymbol ApplyColor(CIMSymbol symbol, CIMColor color)
        {
            symbol.SetColor(color);
            return symbol;
        }

        /// <summary>
        /// With a highlight style, the id goes on a StyleMap pairing the normal and highlight
        /// styles; otherwise the id goes on the normal style itself.
        /// </summary>
        private static StyleSelector CreateStyleSelector(string id, Style normalStyle, Style? highlightStyle)
        {
            if (highlightStyle is not null)
            {
                var styleMap = new StyleMap { Id = id };
                styleMap.Styles = new List<KmlStyleMapPair>
                {
                    new KmlStyleMapPair { State = KmlStyleMapPair.StyleState.Normal, Style = normalStyle },
                    new KmlStyleMapPair { State = KmlStyleMapPair.StyleState.Highlight, Style = highlightStyle }
                };

                return styleMap;
            }

            normalStyle.Id = id;

            return normalStyle;
        }

        /// <summary>
        /// Text symbols are unwrapped to their inner symbol. Line symbols give a line style,
        /// polygon symbols give an outline plus a fill; any multi-layer symbol with a marker layer
        /// also gets an icon, which can include line and polygon symbols.
        /// </summary>
        private Style CreateSymbolStyle(SymbolCatalog.SymbolEntry entry)
        {
            var style = new Style();

            CIMSymbol symbol = entry.Symbol;

            if (entry.Symbol is CIMTextSymbol textSymbol)
            {
                symbol = textSymbol.Symbol;
            }

            if (symbol is CIMLineSymbol lineSymbol)
            {
                style.LineStyle = CimSymbolBuilder.CreateLineSymbol(lineSymbol, _opacity);
            }
            else if (symbol is CIMPolygonSymbol polygonSymbol)
            {
                style.LineStyle = CimSymbolBuilder.CreateOutlineSymbol(polygonSymbol, _opacity);
                style.PolyStyle = CimSymbolBuilder.CreatePolygonSymbol(polygonSymbol, _opacity);
            }

            if (symbol is CIMMultiLayerSymbol multiLayerSymbol && multiLayerSymbol.SymbolLayers.Any(sl => sl is CIMMarker))
            {
                style.IconStyle = CreateIconStyle(symbol, entry.Key);
            }

            return style;
        }

        /// <summary>
        /// The icon file name is the style key plus a fixed suffix; the symbol editor renders the
        /// symbol to that target, and its scale factor becomes the icon scale.
        /// </summary>
        private KmlIconStyle CreateIconStyle(CIMSymbol symbol, string key)
        {
            string fileName = key + StringResourceDecoder.Decrypt("", 60433);

            FileReference.ItemTarget target = _symbolEditor.GetState(fileName);
            var renderer = new SymbolRenderer();
            double scale = _symbolEditor.Apply(renderer, symbol, target).ScaleFactor;

            var iconStyle = new KmlIconStyle { Scale = (float)scale };
            iconStyle.Icon = new Icon { Href = target.Folder };

            return iconStyle;
        }

        /// <summary>
        /// Null when there is no layer or no label classes. Otherwise it builds an object-id where
        /// clause for this feature and returns a lazy filter, so each enumeration runs MatchesLabel
        /// again for every class.
        /// </summary>
        internal static IEnumerable<CIMLabelClass>? GetLabelClasses(FeatureLayer? layer, Feature feature)
        {
            if (layer is null)
            {
                return null;
            }

            var layerDefinition = (CIMFeatureLayer)layer.GetDefinition();

            CIMLabelClass[]? labelClasses = layerDefinition is not null ? layerDefinition.LabelClasses : null;

            if (labelClasses is null || labelClasses.Length == 0)
            {
                return null;
            }

            FieldDescription? oidField = layer.GetFieldDescriptions().FirstOrDefault(fd => fd.Type == FieldType.OID);

            string? featureWhereClause = oidField is null
                ? null
                : $"{oidField.Name}{StringResourceDecoder.Decrypt("", 61360)}{feature.GetObjectID()}";

            return labelClasses.Where(labelClass => MatchesLabel(labelClass, layer, featureWhereClause));
        }

        /// <summary>
        /// Combines the feature's clause with the class's own where clause, joined and closed by
        /// fixed strings. Invisible classes never match; a visible class matches when the query
        /// returns a row. Without an object-id field, only the class clause is used, so any
        /// matching row in the layer counts.
        /// </summary>
        private static bool MatchesLabel(CIMLabelClass labelClass, FeatureLayer layer, string? featureWhereClause)
        {
            string? whereClause = featureWhereClause;
            string labelWhereClause = labelClass.WhereClause;

            if (whereClause is null)
            {
                whereClause = labelWhereClause;
            }
            else if (!string.IsNullOrEmpty(labelWhereClause))
            {
                whereClause = string.Concat(whereClause, StringResourceDecoder.Decrypt("", 61200), labelWhereClause, StringResourceDecoder.Decrypt("", 57563));
            }

            var filter = new QueryFilter { WhereClause = whereClause };

            RowCursor? cursor = labelClass.Visibility ? layer.Search(filter) : null;

            if (cursor is null)
            {
                return false;
            }

            if (cursor.MoveNext())
            {
                return cursor.Current is not null;
            }

            return false;
        }

        /// <summary>
        /// Visible classes use their text symbol; a null or hidden class gives a text style built
        /// from no symbol.
        /// </summary>
        internal KmlLabelStyle? CreateTextStyle(CIMLabelClass? labelClass)
        {
            if (labelClass is not null && labelClass.Visibility)
            {
                return CimSymbolBuilder.CreateTextSymbolReference(labelClass.TextSymbol.Symbol as CIMTextSymbol, _opacity);
            }

            return CimSymbolBuilder.CreateTextSymbolReference(null, _opacity);
        }
    }

    /// <summary>
    /// Keeps symbol entries in insertion order and names new keys by the format with index entry
    /// count plus offset.
    /// </summary>
    internal class SymbolCatalog
    {
        private readonly string _keyFormat;
        private readonly int _offset;
        private readonly List<SymbolEntry> _entries = new();

        internal SymbolCatalog(string keyFormat, int offset)
        {
            _keyFormat = keyFormat;
            _offset = offset;
        }

        /// <summary>
        /// Does not add the entry, so two calls without AddEntry between them give the same key.
        /// With offset 2 and one entry, the key index is 3.
        /// </summary>
        internal SymbolEntry CreateSymbolEntry(CIMSymbol symbol)
        {
            ArgumentNullException.ThrowIfNull(symbol, StringResourceDecoder.Decrypt("", 63213));

            string key = string.Format(_keyFormat, _entries.Count + _offset);

            return new SymbolEntry(symbol, key);
        }

        internal void AddEntry(SymbolEntry entry)
        {
            ArgumentNullException.ThrowIfNull(entry, StringResourceDecoder.Decrypt("", 59105));

            _entries.Add(entry);
        }

        /// <summary>
        /// Returns the key of the first entry whose symbol equals the given one, as defined by
        /// SymbolEntry.Equals, or null.
        /// </summary>
        internal string? FindKey(CIMSymbol? symbol)
        {
            if (symbol is null)
            {
                return null;
            }

            SymbolEntry? entry = _entries.Find(e => e.Equals(symbol));

            if (entry is null)
            {
                return null;
            }

            return entry.Key;
        }

        internal class SymbolEntry : IEquatable<CIMSymbol>
        {
            internal SymbolEntry(CIMSymbol symbol, string key)
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 60628));
                }

                ArgumentNullException.ThrowIfNull(symbol, StringResourceDecoder.Decrypt("", 61140));

                Symbol = symbol;
                Key = key;
            }

            internal CIMSymbol Symbol { get; }

            internal string Key { get; }

            /// <summary>
            /// Same reference, or both null, counts as equal; exactly one null does not. Otherwise
            /// the JSON forms are compared, and a serialization failure counts as not equal.
            /// </summary>
            public bool Equals(CIMSymbol? other)
            {
                if (ReferenceEquals(Symbol, other))
                {
                    return true;
                }

                CIMSymbol? mine = Symbol;
                CIMSymbol? theirs = other;

                if (mine is null && theirs is null)
                {
                    return true;
                }

                if (mine is null ^ theirs is null)
                {
                    return false;
                }

                try
                {
                    return theirs!.ToJson() == mine!.ToJson();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Yields groups of rows as LabelRow items, each with an open cursor that the consumer must
    /// dispose. Without grouping there is one group named after the source; with grouping, a
    /// null-value group comes first, followed by one group per distinct value.
    /// </summary>
    internal class FeatureRowEnumerable : IEnumerable
    {
        private const string NullText = "[null]";
        private const string IsNullFormat = "{0} IS NULL";
        private const string DateFormat = "date '{0:yyyy-MM-dd}'";
        private const string TimeFormat = "time '{0:HH:mm:ss}'";
        private const string DateTimeFormat = "date '{0:yyyy-MM-dd HH:mm:ss.fff}'";
        private const string TimestampFormat = "timestamp '{0:yyyy-MM-dd HH:mm:ss.fff zzz}'";

        private readonly string _groupFieldName = null!;
        private readonly IFieldDefinition _groupField = null!;
        private readonly FeatureSource _source;
        private readonly SpatialReference _spatialReference;
        private readonly string _sourceName;
        private readonly Geometry _geometry;
        private readonly bool _selectedOnly;
        private readonly bool _groupByField;
        private readonly bool _clip;
        /// <summary>
        /// Enumerator over the distinct group values, reset at the start of each enumeration so the
        /// groups can be enumerated more than once.
        /// </summary>
        private readonly IEnumerator? _values;
        private readonly int _valueCount;

        public FeatureRowEnumerable(KmlExportSettings settings, FeatureSource source, Geometry geometry)
        {
            _groupByField = settings.CreateFoldersByField;
            _source = source;
            _selectedOnly = settings.BySelection;
            _clip = settings.UseBound;
            _geometry = geometry;
            _groupFieldName = settings.ClassField;
            _spatialReference = _source.SpatialReference;
            _sourceName = _source.Name;

            if (!_groupByField)
            {
                return;
            }

            // Only the group field is read; the geometry filter applies only when clipping.
            QueryFilter filter = QueryFilters.CreateQueryFilter(geometry, _spatialReference, _clip, string.Empty);
            filter.SubFields = _groupFieldName;

            _groupField = _source.GetField(_groupFieldName);
            int fieldIndex = _source.FindField(_groupFieldName);
            var distinctValues = new SortedSet<object>();

            RowCursor cursor = QueryFilters.OpenRowCursor(_source, filter, _selectedOnly);

            try
            {
                foreach (Feature feature in cursor.AsFeatures())
                {
                    using (feature)
                    {
                        object value = feature[fieldIndex];

                        // Null values are left out here because the null-value group yields them.
                        if (value is not null and not DBNull)
                        {
                            distinctValues.Add(value);
                        }
                    }
                }

                // The SortedSet orders the values by their natural comparison, so the groups come
                // in ascending value order.
                _values = distinctValues.GetEnumerator();
                _valueCount = distinctValues.Count;
            }
            finally
            {
                cursor?.Dispose();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (!_groupByField)
            {
                QueryFilter allFilter = QueryFilters.CreateQueryFilter(_geometry, _spatialReference, _clip, string.Empty);
                RowCursor allCursor = QueryFilters.OpenRowCursor(_source, allFilter, _selectedOnly);

                yield return new LabelRow { Text = _sourceName, Cursor = allCursor };
                yield break;
            }

            // The null-value group is always yielded, even when empty; ExportFeatures then creates
            // no folder for it.
            string nullWhereClause = string.Format(StringResourceDecoder.Decrypt("", 58478), _groupFieldName);
            QueryFilter nullFilter = QueryFilters.CreateQueryFilter(_geometry, _spatialReference, _clip, nullWhereClause);
            RowCursor nullCursor = QueryFilters.OpenRowCursor(_source, nullFilter, _selectedOnly);

            yield return new LabelRow { Text = StringResourceDecoder.Decrypt("", 58409), Cursor = nullCursor };

            _values!.Reset();

            // Bounded by the count from the constructor, and stops early if the enumerator runs
            // out.
            for (int index = 0; index < _valueCount; index++)
            {
                if (!_values.MoveNext())
                {
                    yield break;
                }

                object value = _values.Current;

                if (value is null or DBNull)
                {
                    continue;
                }

                string text = value.ToString()!;
                DataFieldType fieldType = _groupField.FieldType;

                // Floating-point texts are rewritten in the invariant culture, for example "1,5"
                // in a comma culture becomes "1.5", so the SQL number is valid.
                if (fieldType == DataFieldType.Double || fieldType == DataFieldType.Single)
                {
                    if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out double number))
                    {
                        text = number.ToString(CultureInfo.InvariantCulture);
                    }
                }

                string sqlValue = text;

                // Date and time values get a SQL literal from a fixed format, while the folder
                // text uses their default string form.
                if (fieldType is DataFieldType.Date or DataFieldType.DateOnly or DataFieldType.TimeOnly or DataFieldType.TimestampOffset)
                {
                    if (value is DateTime dateTime)
                    {
                        sqlValue = string.Format(StringResourceDecoder.Decrypt("", 62413), dateTime);
                        text = dateTime.ToString();
                    }
                    else if (value is DateOnly dateOnly)
                    {
                        sqlValue = string.Format(StringResourceDecoder.Decrypt("", 60608), dateOnly);
                        text = dateOnly.ToString();
                    }
                    else if (value is TimeOnly timeOnly)
                    {
                        sqlValue = string.Format(StringResourceDecoder.Decrypt("", 62300), timeOnly);
                        text = timeOnly.ToLongTimeString();
                    }
                    else if (value is DateTimeOffset dateTimeOffset)
                    {
                        sqlValue = string.Format(StringResourceDecoder.Decrypt("", 60761), dateTimeOffset);
                        text = dateTimeOffset.ToString();
                    }
                }
                else if (fieldType == DataFieldType.String)
                {
                    // String values get a fixed replacement before they go into the where clause.
                    sqlValue = sqlValue.Replace(StringResourceDecoder.Decrypt("", 61958), StringResourceDecoder.Decrypt("", 57618));
                }

                // Strings, GUIDs and global IDs use one where-clause format and all other types
                // use the other.
                bool quoted = fieldType == DataFieldType.String || fieldType == DataFieldType.GUID || fieldType == DataFieldType.GlobalID;

                string whereClause = string.Format(
                    quoted ? StringResourceDecoder.Decrypt("", 59495) : StringResourceDecoder.Decrypt("", 58251),
                    _groupFieldName,
                    sqlValue);

                QueryFilter filter = QueryFilters.CreateQueryFilter(_geometry, _spatialReference, _clip, whereClause);
                RowCursor cursor = QueryFilters.OpenRowCursor(_source, filter, _selectedOnly);

                yield return new LabelRow { Text = text, Cursor = cursor };
            }
        }

        /// <summary>
        /// A group's folder text and its open cursor; ExportFeatures disposes the cursor and clears
        /// it.
        /// </summary>
        internal class LabelRow
        {
            public string Text { get; set; } = null!;

            public RowCursor? Cursor { get; set; }
        }
    }

    internal class QueryFilters
    {
        /// <summary>
        /// With no geometry, or with no clipping and no where clause, the filter is empty and
        /// matches every row. The where clause is set when given; the geometry is projected to the
        /// source's spatial reference and used as an intersects filter only when clipping.
        /// </summary>
        internal static QueryFilter CreateQueryFilter(Geometry? geometry, SpatialReference spatialReference, bool clip, string whereClause)
        {
            if (geometry is null)
            {
                return new QueryFilter();
            }

            if (!clip && string.IsNullOrEmpty(whereClause))
            {
                return new QueryFilter();
            }

            var filter = new SpatialQueryFilter();

            if (!string.IsNullOrEmpty(whereClause))
            {
                filter.WhereClause = whereClause;
            }

            if (!clip)
            {
                return filter;
            }

            geometry = GeometryEngine.Instance.Project(geometry, spatialReference);
            filter.FilterGeometry = geometry;
            filter.SpatialRelationship = SpatialRelationship.Intersects;

            return filter;
        }

        /// <summary>
        /// Opens a cursor only to get the count, then disposes it.
        /// </summary>
        internal static long GetCount(FeatureSource source, QueryFilter filter, bool selectedOnly)
        {
            var query = new FeatureQuery();
            query.Source = source;
            query.Filter = filter;
            query.UseSelection = selectedOnly;

            long count = 0;

            using (RowCursor cursor = query.OpenCursor(null, out count))
            {
                return count;
            }
        }

        /// <summary>
        /// The caller owns the returned cursor and must dispose it.
        /// </summary>
        internal static RowCursor OpenRowCursor(FeatureSource source, QueryFilter filter, bool selectedOnly)
        {
            var query = new FeatureQuery();
            query.Source = source;
            query.Filter = filter;
            query.UseSelection = selectedOnly;

            long count = 0;

            return query.OpenCursor(null, out count);
        }
    }
}
