/*
 * Converts attribute rows, with optional geometry, into KML placemarks grouped under a named
 * folder. The constructor keeps only fields whose type has a KML mapping, builds a schema from
 * them and attaches it to the item source. It then resolves the columns used for names, altitude
 * and time before initializing the source's style index. Start sets the folder name, and each
 * Export call turns one row into a cached placemark with extended data, a time primitive and a
 * style key. Finish wraps the cache in a folder added to the primary document, so calls must run
 * Start, then Export, then Finish; without Start, Finish adds nothing.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    public partial class FeatureExporter
    {
        private readonly Schema schema;
        private readonly ItemSource source;
        private readonly GeometryType geometryType;
        /// <summary>
        /// Called as a function that takes a filter expression string and returns a bool; see
        /// codeFilter.
        /// </summary>
        private readonly dynamic appearanceFilter;
        /// <summary>
        /// Its options are changed per row when altitude comes from a field, so the last row's
        /// offset stays in place afterwards.
        /// </summary>
        private readonly KmlGeometryConverter converter = new KmlGeometryConverter();
        private readonly StyleSettings styleSettings;
        /// <summary>
        /// Stays null when no label settings are given, which turns off label naming, label points
        /// and per-layer label styles.
        /// </summary>
        private LabelSettings markerLabel;
        private string folderName;

        /// <summary>
        /// Positions in Fields, which must also be the positions in each row's values array; -1
        /// means the setting is absent or no field has that name.
        /// </summary>
        private int descriptionColumn = -1;
        private int altitudeColumn = -1;
        private int minColumn = -1;
        private int maxColumn = -1;

        /// <summary>
        /// Field types not listed here are dropped by the constructor, so they never reach the
        /// schema or the extended data; dates, identifiers and big integers are written as strings.
        /// </summary>
        private static readonly Dictionary<FieldType, Type> _fieldTypeToType = new Dictionary<FieldType, Type>
            {
                { FieldType.SmallInteger, typeof(short) },
                { FieldType.Integer, typeof(int) },
                { FieldType.Single, typeof(float) },
                { FieldType.Double, typeof(double) },
                { FieldType.String, typeof(string) },
                { FieldType.Date, typeof(string) },
                { FieldType.OID, typeof(string) },
                { FieldType.GUID, typeof(string) },
                { FieldType.GlobalID, typeof(string) },
                { FieldType.BigInteger, typeof(string) },
                { FieldType.DateOnly, typeof(string) },
                { FieldType.TimeOnly, typeof(string) },
                { FieldType.TimestampOffset, typeof(string) },
            };

        private readonly List<GPField> _fields;
        /// <summary>
        /// Placemarks wait here until Finish wraps them in the folder; label placemarks wait in the
        /// second list unless they are merged into their feature's geometry.
        /// </summary>
        private readonly List<KmlFeature> _featureCache = [];
        private readonly List<KmlFeature> _labelCache = [];

        #region Constructor
        internal FeatureExporter(string path, GPField[] fields, GeometryType gType, ItemSource source, StyleSettings style, LabelSettings l, AltitudeSettings altitude, TimeSettings time, dynamic cDisplay)
        {
            // Filtering first means every later column index refers to this reduced list, not to
            // the caller's array.
            _fields = fields.Where(id => FieldTypes.ContainsKey(id.ObjectFieldType)).ToList();
            geometryType = gType;
            appearanceFilter = cDisplay;
            this.source = source;
            // The schema is built only after filtering, so it matches the extended data written
            // for each row.
            schema = createSchema(path, Fields, source.Items);
            source.Attach(schema);
            styleSettings = style;
            // setDescriptionColumn assigns markerLabel, which the index initialization below
            // receives, so this order matters.
            setDescriptionColumn(l);
            initAltitudeProperty(altitude);
            initPropTimestamp(time);
            source.Index.Initialize(styleSettings, schema, markerLabel);
        }
        #endregion

        /// <summary>
        /// The schema is constructed from the translated name, while its Name keeps the
        /// untranslated value.
        /// </summary>
        private static Schema createSchema(string name, IEnumerable<GPField> fields, ITranslator translator)
        {
            Schema schema = new Schema(translator.Translate(name));
            schema.Name = name;
            foreach (GPField field in fields)
            {
                SimpleField simpleField = createSimpleField(field.Name, field.Alias, field.ObjectFieldType);
                if (simpleField != null)
                {
                    schema.Fields.Add(simpleField);
                }
            }
            return schema;
        }

        private static Dictionary<FieldType, Type> FieldTypes
        {
            get => _fieldTypeToType;
        }

        /// <summary>
        /// Returns null for an unmapped type, so the caller skips that field.
        /// </summary>
        private static SimpleField createSimpleField(string name, string displayName, FieldType fieldType)
        {
            if (!FieldTypes.TryGetValue(fieldType, out Type t))
            {
                return null;
            }
            SimpleField field = new SimpleField();
            field.Name = name;
            field.DisplayName = displayName;
            field.FieldType = t;
            return field;
        }

        /// <summary>
        /// Label settings are kept even when their Text is null; the description column then stays
        /// -1 and names fall back as getPlacemarkName describes.
        /// </summary>
        private void setDescriptionColumn(LabelSettings l)
        {
            markerLabel = l;
            if (markerLabel == null)
            {
                return;
            }
            string content = l.Text;
            if (content != null)
            {
                descriptionColumn = getColumnNumber(content);
            }
        }

        /// <summary>
        /// NO_ALTITUDE only sets a zero offset and returns, leaving the converter's elevation mode,
        /// Z flag, unit and scale unchanged. VALUE applies one converted offset to every feature.
        /// FIELD records the column so ExportFeature can set the offset per row. The last two then
        /// copy the mode, Z flag, unit and scale into the converter.
        /// </summary>
        private void initAltitudeProperty(AltitudeSettings altitude)
        {
            GeometryConverterSettings options = converter.Options;
            KmlAltitudeType mode = altitude.AltitudeType;
            AltitudeValue value = altitude.Altitude;

            if (mode == KmlAltitudeType.NO_ALTITUDE)
            {
                options.ZOffset = 0; // zero height
                return;
            }

            if (mode == KmlAltitudeType.VALUE)
            {
                double height = value.Value;
                options.ZOffset = KmlGeometryConverter.ConvertDistance(value.Unit, height);
            }
            else if (mode == KmlAltitudeType.FIELD)
            {
                string na = altitude.Altitude.Text;
                altitudeColumn = getColumnNumber(na);
            }
            converter.ElevationMode = value.Mode;
            converter.IncludeZ = altitude.Enabled;
            options.DistanceUnit = value.Unit;
            options.ZFactor = value.Scale;
            options.ZScale = value.Offset;
        }

        /// <summary>
        /// A begin column alone gives each placemark a TimeStamp; begin and end columns together
        /// give a TimeSpan2.
        /// </summary>
        private void initPropTimestamp(TimeSettings time)
        {
            string field = time.BeginTime;
            if (field != null)
            {
                minColumn = getColumnNumber(field);
            }

            string maxField = time.EndTime;
            if (maxField != null)
            {
                maxColumn = getColumnNumber(maxField);
            }
        }

        /// <summary>
        /// Case-insensitive match on field name; returns -1 when nothing matches.
        /// </summary>
        private int getColumnNumber(string? columnName)
        {
            return _fields.FindIndex(id => string.Compare(id.Name, columnName, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public List<GPField> Fields
        {
            get => _fields;
        }

        /// <summary>
        /// Finish returns without output until this has set a folder name.
        /// </summary>
        public void Start(string name)
        {
            folderName = name;
        }

        #region Export

        /// <summary>
        /// The WKB is read as WGS84 coordinates, while the JSON overload takes whatever spatial
        /// reference the JSON carries.
        /// </summary>
        public void Export(byte[] wkb, object[] values)
        {
            ExportFeature(values, GeometryWkbExtensions.FromWkb<Geometry>(wkb, SpatialReferences.WGS84));
        }

        public void Export(string json, object[] values)
        {
            ExportFeature(values, GeometryJsonExtensions.FromJson<Geometry>(json));
        }

        public void Export(object[] values)
        {
            ExportFeature(values, null);
        }

        /// <summary>
        /// Builds one placemark from a row. The per-row altitude is applied before conversion, the
        /// visible label classes drive both the name and the style key, and the style definition
        /// found for that key decides whether icons are hidden and whether a label style is added.
        /// </summary>
        internal void ExportFeature(object[] values, Geometry shape = null)
        {
            if (altitudeColumn >= 0)
            {
                converter.Options.ZOffset = getAltitude(values);
            }

            CIMLabelClass[] labelList = FilterLabelClasses(markerLabel?.LabelClasses, values);
            string name = getPlacemarkName(values, labelList);
            Geometry2 geometry = converter.ConvertGeometry(shape);
            ExtendedDataContainer extendedData = createExtendedData(Fields, values, schema.Id);
            TimePrimitive time = getTimeStamp(values);
            string style = getStyleUrl(values, labelList);

            bool labelByLayer = markerLabel != null && markerLabel.LabelType == KmlLabelType.LABEL_BY_LAYER;
            // A missing key leaves selector null, so no style definition is found and the icon and
            // label-style adjustments below are skipped.
            source.Index.Styles.TryGetValue(style, out StyleSelector selector);
            StyleDefinition styleDefinition = selector != null ? selector.FindMatchingStyle() : null;

            if (styleDefinition != null)
            {
                // For lines and polygons labelled at the feature, a zero icon scale hides the icon
                // of the added label point so only its label text shows.
                if (markerLabel != null && markerLabel.PointsLocation == KmlLabelPointsLocation.FEATURE
                    && geometryType != GeometryType.Point && geometryType != GeometryType.Multipoint)
                {
                    IconStyle iconStyle = styleDefinition.IconStyle;
                    if (iconStyle == null)
                    {
                        styleDefinition.IconStyle = iconStyle = new IconStyle();
                    }
                    iconStyle.Scale = 0f;
                }
            }

            KmlPoint labelPoint = null;
            // Label points are only computed for non-point shapes, since a point already marks its
            // own label position.
            if (markerLabel != null && geometry != null && shape.GeometryType != GeometryType.Point)
            {
                labelPoint = converter.ConvertPoint(KmlCommon.GetLabelPoint(shape));
            }

            if (labelPoint != null)
            {
                // At FEATURE the label point joins the feature's geometry, wrapping a single
                // geometry in a new MultiGeometry. Otherwise a separate label placemark is cached
                // for Finish to place.
                if (markerLabel.PointsLocation == KmlLabelPointsLocation.FEATURE)
                {
                    MultiGeometry multiGeometry = geometry as MultiGeometry;
                    if (multiGeometry == null)
                    {
                        multiGeometry = new MultiGeometry();
                        multiGeometry.Geometries.Add(geometry);
                    }
                    multiGeometry.Geometries.Add(labelPoint);
                    geometry = multiGeometry;
                }
                else
                {
                    // The label placemark reuses the feature's name, style key, extended data and
                    // time, so it filters and styles the same way.
                    _labelCache.Add(
                        new Placemark
                        {
                            Name = name,
                            Description = string.Empty,
                            StyleUrl = "" + style,
                            Shape = labelPoint,
                            ExtendedData = extendedData,
                            Style = time
                        });
                }
            }

            Placemark placemark = new Placemark
            {
                Name = name,
                Description = string.Empty,
                StyleUrl = "" + style,
                Shape = geometry,
                ExtendedData = extendedData,
                Style = time
            };
            _featureCache.Add(placemark);

            // The rest applies only to LABEL_BY_LAYER. It adds an inline label style from the
            // first visible label class, and only when the resolved style exists and has no label
            // style of its own.
            if (!labelByLayer)
            {
                return;
            }

            if (styleDefinition == null || styleDefinition.LabelStyle != null)
            {
                return;
            }

            if (labelList == null || labelList.Length == 0)
            {
                return;
            }

            StyleDefinition labelStyleDefinition = new StyleDefinition();
            labelStyleDefinition.LabelStyle = source.Index.CreateLabelClassLayer(labelList[0]);

            if (placemark.Styles == null)
            {
                placemark.Styles = new List<StyleSelector>();
            }
            placemark.Styles.Add(labelStyleDefinition);
        }

        // A placemark is named by the label field, else by the field the first label class shows, else by the
        // layer's display field; without any of them it has no name.
        private string getPlacemarkName(object[] values, CIMLabelClass[] labels)
        {
            int column = descriptionColumn;
            if (column < 0 && labels != null && labels.Length > 0 && labels[0].Expression != null)
            {
                // The field shown by the first label class is taken from its expression, and its
                // column is looked up by name.
                string field = SingletonHolder473.GetCleanedFieldName(labels[0].Expression);
                if (field != null)
                {
                    column = getColumnNumber(field);
                }
            }
            if (column < 0 && markerLabel?.Format != null)
            {
                column = getColumnNumber(markerLabel.Format);
            }
            // A null result leaves the placemark unnamed.
            return column >= 0 ? FieldValueFormatter.Format(values[column]) : null;
        }

        /// <summary>
        /// Returns null for a null or empty list, otherwise the visible classes that
        /// appearanceFilter accepts, which may be an empty array. The test string starts from the
        /// first OID field, for example "OBJECTID=7" for a row whose OID value is 7. Without an OID
        /// field the class's where clause alone is tested.
        /// </summary>
        internal CIMLabelClass[] FilterLabelClasses(CIMLabelClass[] labels, object[] values)
        {
            if (labels == null)
            {
                return null;
            }

            if (labels.Length == 0)
            {
                return null;
            }

            List<GPField> fieldList = Fields;
            int index = fieldList.FindIndex(x => x.ObjectFieldType == FieldType.OID);
            string? labelVar = index >= 0 ? fieldList[index].Name + "=" + values[index] : null;
            return labels
                .Where(label =>
                {
                    string code = labelVar;
                    string whereClause = label.WhereClause;
                    if (labelVar == null)
                    {
                        code = whereClause;
                    }
                    else if (!string.IsNullOrEmpty(whereClause))
                    {
                        code = labelVar + "" + whereClause + "";
                    }
                    return label.Visibility && codeFilter(code);
                })
                .ToArray();
        }

        private bool codeFilter(string code)
        {
            return appearanceFilter(code);
        }

        /// <summary>
        /// Starts from the first label class's text symbol and lets a renderer symbol override it.
        /// It looks the symbol up in the primary style, then asks the writer to resolve it with the
        /// style color, and finally falls back to FormatStyleIndex when both give an empty key.
        /// </summary>
        private string getStyleUrl(object[] values, IEnumerable<CIMLabelClass> labels)
        {
            CIMSymbol symbol = null;
            if (labels != null && labels.Any())
            {
                symbol = labels.First().TextSymbol.Symbol;
            }

            CIMSymbol rendererSymbol = ExportToKMLUniqueValueRenderer(styleSettings?.Renderer, values);
            if (rendererSymbol != null)
            {
                symbol = rendererSymbol;
            }

            KmlStyleWriter styleWriter = source.Index;
            string rc = styleWriter.PrimaryStyle.FindSymbolKey(symbol);
            if (string.IsNullOrEmpty(rc) && symbol != null)
            {
                rc = styleWriter.ResolveSymbol(styleSettings?.Color, symbol);
            }
            if (string.IsNullOrEmpty(rc))
            {
                rc = styleWriter.FormatStyleIndex();
            }
            return rc;
        }

        /// <summary>
        /// Chooses the symbol a renderer gives this row. Representation and simple renderers return
        /// their single symbol, and the other two kinds pick a symbol from the row's attribute
        /// values.
        /// </summary>
        private CIMSymbol ExportToKMLUniqueValueRenderer(CIMRenderer renderer, object[] attributeValues)
        {
            if (renderer == null)
            {
                return null;
            }

            if (renderer is CIMRepresentationRenderer r0 && r0.Representations.Length >= 0 && r0.Simple != null)
            {
                return r0.Simple;
            }
            else if (renderer is CIMSimpleRenderer simpleRenderer)
            {
                return simpleRenderer.Symbol.Symbol;
            }
            else if (renderer is CIMClassBreaksRendererBase cbr)
            {
                // The break field's value in this row is converted to a double and compared with
                // each break's upper bound.
                int index = getColumnNumber(cbr.Field);
                double scale = Convert.ToDouble(attributeValues[index]);
                CIMClassBreak[] breaks = cbr.Breaks;
                int count = breaks.Length;

                // When the breaks are not in ascending order, the bounds keep their order but the
                // symbols are reversed. For example, with bounds 10, 20, 30 the bound 30 is paired
                // with the first break's symbol.
                Pair<double, CIMSymbol>[] pairs = cbr.ShowInAscendingOrder
                    ? breaks.Select(cb => new Pair<double, CIMSymbol>(cb.UpperBound, cb.Symbol.Symbol)).ToArray()
                    : breaks.Select((cb, i) => new Pair<double, CIMSymbol>(cb.UpperBound, breaks[count - i - 1].Symbol.Symbol)).ToArray();

                // The first bound at or above the value wins, else the last pair. For example,
                // with bounds 10, 20, 30, a value of 25 picks the bound 30 and a value of 40 also
                // falls back to it.
                Pair<double, CIMSymbol> cutScale = pairs
                    .Where(ue => scale <= ue.First)
                    .DefaultIfEmpty(pairs[pairs.Length - 1])
                    .FirstOrDefault();

                return cutScale == null ? null : cutScale.Second;
            }
            else if (renderer is CIMUniqueValueRenderer uvr)
            {
                if (uvr.Fields.Length > 0)
                {
                    try
                    {
                        // Each renderer field's value is formatted as text, with null becoming an
                        // empty string, so it can be compared in order with each class's field
                        // values.
                        string[] attValues = uvr.Fields.Select(f =>
                        {
                            int column = getColumnNumber(f);
                            return FieldValueFormatter.Format(attributeValues[column]) ?? "";
                        }).ToArray();
                        CIMUniqueValueGroup[] groups = uvr.Groups;

                        // Groups are searched in order, and the first class with a matching value
                        // tuple supplies the symbol.
                        for (int q = 0; q < groups.Length; q++)
                        {
                            var fvf = groups[q].Classes.FirstOrDefault(ucls => ucls.Values.Any(v => v.FieldValues.SequenceEqual(attValues)));
                            CIMSymbol symbol = fvf?.Symbol.Symbol;
                            if (symbol != null)
                            {
                                return symbol;
                            }
                        }
                    }
                    catch { }
                }
                if (uvr.UseDefaultSymbol)
                {
                    return uvr.DefaultSymbol.Symbol;
                }

                // Without a default symbol, the first class of the first group is used, or null
                // when there are no groups or classes.
                var fcy = uvr.Groups.FirstOrDefault()?.Classes.FirstOrDefault();

                if (fcy == null)
                {
                    return null;
                }
                return fcy.Symbol.Symbol;
            }

            return null;
        }
        #endregion end Export

        /// <summary>
        /// Does nothing before Start or when no feature was exported.
        /// </summary>
        public void Finish()
        {
            if (folderName == null)
            {
                return;
            }

            if (_featureCache.Count == 0)
            {
                return;
            }

            // FOLDER puts the label placemarks in an unnamed folder at the head of the feature
            // folder. DOCUMENT puts them in a folder named like the layer, in the secondary
            // document when there is one. The label cache is cleared either way.
            if (markerLabel != null && _labelCache.Count > 0)
            {
                var location = markerLabel.PointsLocation;
                KmlFolder termFolder;
                if (location == KmlLabelPointsLocation.FOLDER)
                {
                    termFolder = new KmlFolder { Name = "" };

                    termFolder.AddRange(_labelCache);

                    _featureCache.Insert(0, termFolder);
                }
                else if (location == KmlLabelPointsLocation.DOCUMENT)
                {
                    termFolder = new KmlFolder { Name = folderName };

                    termFolder.AddRange(_labelCache);

                    (source.SecondaryDocument ?? source.PrimaryDocument).Add(termFolder);
                }

                _labelCache.Clear();
            }
            KmlFolder pFolder = new()
            {
                Name = folderName
            };

            // Clearing the feature cache after this means the next Finish only writes rows
            // exported since this call.
            pFolder.AddRange(_featureCache);

            source.PrimaryDocument.Add(pFolder);

            _featureCache.Clear();
        }

        /// <summary>
        /// A null value gives zero altitude; otherwise the number is converted from the configured
        /// distance unit.
        /// </summary>
        private double getAltitude(object[] values)
        {
            object altitudeField = values[altitudeColumn];
            if (altitudeField == null)
            {
                return 0;
            }

            double altitude = Convert.ToDouble(altitudeField);
            return KmlGeometryConverter.ConvertDistance(converter.Options.DistanceUnit, altitude);
        }

        /// <summary>
        /// Zip pairs fields and values by position and stops at the shorter list. One SchemaData
        /// record refers to the schema by the given identifier.
        /// </summary>
        private static ExtendedDataContainer createExtendedData(IList<GPField> fields, IList<object> attributeValues, string schemaUrl)
        {
            ExtendedDataContainer termFields = new ExtendedDataContainer();
            SchemaData schemaData = new SchemaData();
            schemaData.SchemaUrl = schemaUrl;
            schemaData.SimpleDataItems = fields.Zip(attributeValues)
                .Select(id => new SimpleData
                {
                    Name = id.Item1.Name,
                    Value = id.Item2
                })
                .ToList();

            List<SchemaData> list = [schemaData];
            termFields.Records = list;

            return termFields;
        }

        /// <summary>
        /// Returns null without a begin column. With an end column a span is always returned, even
        /// if either formatted bound is null. With a begin column alone, a TimeStamp is returned
        /// only when the formatted value is not null.
        /// </summary>
        private TimePrimitive getTimeStamp(object[] values)
        {
            if (minColumn < 0)
            {
                return null;
            }

            if (maxColumn >= 0)
            {
                TimeSpan2 span = new TimeSpan2();
                span.Begin = KmlTimeFormatter.Format(values[minColumn]);
                span.End = KmlTimeFormatter.Format(values[maxColumn]);
                return span;
            }

            string when = KmlTimeFormatter.Format(values[minColumn]);
            if (when == null)
            {
                return null;
            }

            TimeStamp timeStamp = new TimeStamp();
            timeStamp.When = when;
            return timeStamp;
        }
    }
}
