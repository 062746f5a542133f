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
        private readonly dynamic appearanceFilter;
        private readonly KmlGeometryConverter converter = new KmlGeometryConverter();
        private readonly StyleSettings styleSettings;
        private LabelSettings markerLabel;
        private string folderName;

        private int descriptionColumn = -1;
        private int altitudeColumn = -1;
        private int minColumn = -1;
        private int maxColumn = -1;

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
        private readonly List<KmlFeature> _featureCache = [];
        private readonly List<KmlFeature> _labelCache = [];

        #region Constructor
        internal FeatureExporter(string path, GPField[] fields, GeometryType gType, ItemSource source, StyleSettings style, LabelSettings l, AltitudeSettings altitude, TimeSettings time, dynamic cDisplay)
        {
            _fields = fields.Where(id => FieldTypes.ContainsKey(id.FieldType)).ToList();
            geometryType = gType;
            appearanceFilter = cDisplay;
            this.source = source;
            schema = createSchema(path, Fields, source.Translator);
            source.AddSchema(schema);
            styleSettings = style;
            setDescriptionColumn(l);
            initAltitudeProperty(altitude);
            initPropTimestamp(time);
            source.StyleWriter.WriteStyles(styleSettings, schema, markerLabel);
        }
        #endregion

        private static Schema createSchema(string name, IEnumerable<GPField> fields, ITranslator translator)
        {
            Schema schema = new Schema(translator.Translate(name));
            schema.Name = name;
            foreach (GPField field in fields)
            {
                SimpleField simpleField = createSimpleField(field.Name, field.AliasName, field.FieldType);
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

        private static SimpleField createSimpleField(string name, string displayName, FieldType fieldType)
        {
            if (!FieldTypes.TryGetValue(fieldType, out Type t))
            {
                return null;
            }
            SimpleField field = new SimpleField();
            field.Name = name;
            field.DisplayName = displayName;
            field.Type = t;
            return field;
        }

        private void setDescriptionColumn(LabelSettings l)
        {
            markerLabel = l;
            if (markerLabel == null)
            {
                return;
            }
            string content = l.Content;
            if (content != null)
            {
                descriptionColumn = getColumnNumber(content);
            }
        }

        private void initAltitudeProperty(AltitudeSettings altitude)
        {
            AltitudeOptions options = converter.Altitude;
            KmlAltitudeType mode = altitude.Mode;
            AltitudeValue value = altitude.Value;

            if (mode == KmlAltitudeType.NONE)
            {
                options.Height = 0; // zero height
                return;
            }

            if (mode == KmlAltitudeType.VALUE)
            {
                double height = value.Height;
                options.Height = UnitConverter.ToMeters(value.Unit, height);
            }
            else if (mode == KmlAltitudeType.FIELD)
            {
                string na = altitude.Value.Field;
                altitudeColumn = getColumnNumber(na);
            }
            options.AltitudeMode = value.AltitudeMode;
            options.Extrude = value.Extrude;
            options.Unit = value.Unit;
            converter.Tessellate = value.Tessellate;
            converter.ClampToGround = altitude.ClampToGround;
        }

        private void initPropTimestamp(TimeSettings time)
        {
            string field = time.StartField;
            if (field != null)
            {
                minColumn = getColumnNumber(field);
            }

            string maxField = time.EndField;
            if (maxField != null)
            {
                maxColumn = getColumnNumber(maxField);
            }
        }

        private int getColumnNumber(string? columnName)
        {
            return _fields.FindIndex(id => string.Compare(id.Name, columnName, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public List<GPField> Fields
        {
            get => _fields;
        }

        public void Start(string name)
        {
            folderName = name;
        }

        #region Export

        public void Export(byte[] wkb, object[] values)
        {
            ExportFeature(values, GeometryWkbExtensions.ToGeometry<Geometry>(wkb, SpatialReferences.WGS84));
        }

        public void Export(string json, object[] values)
        {
            ExportFeature(values, GeometryJsonExtensions.ToGeometry<Geometry>(json));
        }

        public void Export(object[] values)
        {
            ExportFeature(values, null);
        }

        internal void ExportFeature(object[] values, Geometry shape = null)
        {
            if (altitudeColumn >= 0)
            {
                converter.Altitude.Height = getAltitude(values);
            }

            CIMLabelClass[] labelList = FilterLabelClasses(markerLabel?.LabelClasses, values);
            string name = getPlacemarkName(values, labelList);
            Geometry2 geometry = converter.ToKmlGeometry(shape);
            ExtendedDataContainer extendedData = createExtendedData(Fields, values, schema.Id);
            TimePrimitive time = getTimeStamp(values);
            string style = getStyleUrl(values, labelList);

            bool labelByLayer = markerLabel != null && markerLabel.LabelType == KmlLabelType.LABEL_BY_LAYER;
            source.StyleWriter.Styles.TryGetValue(style, out StyleSelector selector);
            StyleDefinition styleDefinition = selector != null ? selector.GetStyle() : null;

            if (styleDefinition != null)
            {
                if (markerLabel != null && markerLabel.LabelPointsLocation == KmlLabelPointsLocation.FEATURE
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
            if (markerLabel != null && geometry != null && shape.GeometryType != GeometryType.Point)
            {
                labelPoint = converter.ToKmlPoint(KmlCommon.GetLabelPoint(shape));
            }

            if (labelPoint != null)
            {
                if (markerLabel.LabelPointsLocation == KmlLabelPointsLocation.FEATURE)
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
                    _labelCache.Add(
                        new Placemark
                        {
                            Name = name,
                            Description = string.Empty,
                            StyleUrl = "" + style,
                            Geometry = labelPoint,
                            ExtendedData = extendedData,
                            Time = time
                        });
                }
            }

            Placemark placemark = new Placemark
            {
                Name = name,
                Description = string.Empty,
                StyleUrl = "" + style,
                Geometry = geometry,
                ExtendedData = extendedData,
                Time = time
            };
            _featureCache.Add(placemark);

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
            labelStyleDefinition.LabelStyle = source.StyleWriter.CreateLabelStyle(labelList[0]);

            if (placemark.StyleSelectors == null)
            {
                placemark.StyleSelectors = new List<StyleSelector>();
            }
            placemark.StyleSelectors.Add(labelStyleDefinition);
        }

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
            int index = fieldList.FindIndex(x => x.FieldType == FieldType.OID);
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

            KmlStyleWriter styleWriter = source.StyleWriter;
            string rc = styleWriter.Symbols.GetStyleUrl(symbol);
            if (string.IsNullOrEmpty(rc) && symbol != null)
            {
                rc = styleWriter.AddSymbolStyle(styleSettings?.Color, symbol);
            }
            if (string.IsNullOrEmpty(rc))
            {
                rc = styleWriter.DefaultStyleUrl;
            }
            return rc;
        }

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
                int index = getColumnNumber(cbr.Field);
                double scale = Convert.ToDouble(attributeValues[index]);
                CIMClassBreak[] breaks = cbr.Breaks;
                int count = breaks.Length;

                Pair<double, CIMSymbol>[] pairs = cbr.ShowInAscendingOrder
                    ? breaks.Select(cb => new Pair<double, CIMSymbol>(cb.UpperBound, cb.Symbol.Symbol)).ToArray()
                    : breaks.Select((cb, i) => new Pair<double, CIMSymbol>(cb.UpperBound, breaks[count - i - 1].Symbol.Symbol)).ToArray();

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
                        string[] attValues = uvr.Fields.Select(f =>
                        {
                            int column = getColumnNumber(f);
                            return FieldValueFormatter.Format(attributeValues[column], Fields[column].Format) ?? "";
                        }).ToArray();
                        CIMUniqueValueGroup[] groups = uvr.Groups;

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

            if (markerLabel != null && _labelCache.Count > 0)
            {
                var location = markerLabel.LabelPointsLocation;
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

                    source.LabelFeatures.Add(termFolder);
                }

                _labelCache.Clear();
            }
            KmlFolder pFolder = new()
            {
                Name = folderName
            };

            pFolder.AddRange(_featureCache);

            source.Features.Add(pFolder);

            _featureCache.Clear();
        }

        private double getAltitude(object[] values)
        {
            object altitudeField = values[altitudeColumn];
            if (altitudeField == null)
            {
                return 0;
            }

            double altitude = Convert.ToDouble(altitudeField);
            return UnitConverter.ToMeters(converter.Altitude.Unit, altitude);
        }

        private static ExtendedDataContainer createExtendedData(IList<GPField> fields, IList<object> attributeValues, string schemaUrl)
        {
            ExtendedDataContainer termFields = new ExtendedDataContainer();
            SchemaData schemaData = new SchemaData();
            schemaData.SchemaUrl = schemaUrl;
            schemaData.SimpleData = fields.Zip(attributeValues)
                .Select(id => new SimpleData
                {
                    Name = id.Item1.Name,
                    Value = id.Item2
                })
                .ToList();

            List<SchemaData> list = [schemaData];
            termFields.SchemaData = list;

            return termFields;
        }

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
