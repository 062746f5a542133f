/*
 * Builds the per-folder, per-geometry layer description for a KML import. The constructor gathers
 * the attribute records that apply to the geometry type and tags the classifier and label records.
 * ApplySchema turns those records into sanitized geoprocessing fields and resolves which field
 * names play the classifier, label and label-expression roles. GetRenderer and GetLabels then
 * serialize a unique-value renderer as JSON and point label classes as XML. Call ApplySchema
 * before either getter, since both read the field names it sets and those stay null until then.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    public class Layer
    {
        /// <summary>
        /// Folder key: with _geomtype it identifies the layer in MatchesNameAndType, and it selects
        /// this folder's shared records in the constructor.
        /// </summary>
        private readonly string _folder;
        private readonly GeometryType _geomtype;
        /// <summary>
        /// Backing list of Records, filled by the constructor and searched in order by ApplySchema,
        /// so the first record with a given role wins.
        /// </summary>
        private readonly List<AttributeField> _xml = new List<AttributeField>();
        private string _name;
        private GPField[] _fields;
        private string _classifier;
        private string _label;
        private string _labelExpression;
        /// <summary>
        /// Backs IsEnabled, which decides whether the renderer falls back to the default symbol.
        /// </summary>
        private bool _isActive;
        private CIMSymbol _oidSymbol;
        /// <summary>
        /// Bindings for renderer classes and label classes; each binding's SymbolName serves as its
        /// class label and matched value.
        /// </summary>
        private readonly List<SymbolBinding> _rendererFields = new List<SymbolBinding>();
        private readonly List<SymbolBinding> _labelFields = new List<SymbolBinding>();
        private readonly List<Feature> _features = new List<Feature>();

        internal Layer(string f, GeometryType type, List<AttributeField> xml, IDictionary<string, List<AttributeField>> shared)
        {
            _folder = f;
            _geomtype = type;

            // A record passes the filters below only when its Domain contains every bit of mask.
            FieldFlags mask;
            switch (_geomtype)
            {
                case ArcGIS.Core.Geometry.GeometryType.Point:
                    mask = FieldFlags.Point;
                    break;
                case ArcGIS.Core.Geometry.GeometryType.Polyline:
                    mask = FieldFlags.Polyline;
                    break;
                case ArcGIS.Core.Geometry.GeometryType.Polygon:
                    mask = FieldFlags.Polygon;
                    break;
                // For any other geometry type the mask is None, and since x & None == None, every
                // record passes the filters.
                default:
                    mask = FieldFlags.None;
                    break;
            }

            // Add the records that apply to this geometry type
            Records.AddRange(xml.Where(x => (x.Domain & mask) == mask));

            // Then add the shared records of this folder
            if (shared != null && shared.TryGetValue(_folder, out List<AttributeField> sharedxml))
                Records.AddRange(sharedxml.Where(x => (x.Domain & mask) == mask));

            // Paired definitions are filtered by the same mask; the one with Name source names the
            // classifier field and the one with Title source names the label field.
            List<FieldDefinition> definitions = FieldDefinition.PairedDefinitions.Where(d => (d.Domain & mask) == mask).ToList();

            // Mark the classifier field, or add a default one
            FieldDefinition classifierDef = definitions.FirstOrDefault(d => d.Source == TableCode.Name);
            // When the definition exists but no record has its field name, NoteField is appended
            // instead of tagging a record; with no definition nothing is added or tagged.
            if (classifierDef != null)
            {
                AttributeField desc = Records.FirstOrDefault(x => string.Equals(x.FieldName, classifierDef.FieldName));
                if (desc == null)
                    Records.Add(AttributeField.NoteField);
                else
                    desc.Role = FieldRole.Classifier;
            }

            // Mark the label field, or add a default one
            FieldDefinition labelDef = definitions.FirstOrDefault(d => d.Source == TableCode.Title);
            if (labelDef != null)
            {
                AttributeField geom = Records.FirstOrDefault(x => string.Equals(x.FieldName, labelDef.FieldName));
                if (geom == null)
                    Records.Add(AttributeField.TitleField);
                else
                    geom.Role = FieldRole.Label;
            }
        }

        /// <summary>
        /// string.Equals is an ordinal comparison, so folder keys differing only in case do not
        /// match.
        /// </summary>
        internal bool MatchesNameAndType(string dir, GeometryType type) => string.Equals(_folder, dir) && _geomtype == type;

        internal void ApplySchema(FieldRules rules)
        {
            // Each record becomes a FieldDescriptor of name and type, and the GPField array is
            // built from the sanitizer's results in the order returned, using NewName and the
            // type's enum name as a string.
            List<FieldValidationResult> results = FieldNameSanitizer.SanitizeFields(Records.Select(f =>
            {
                FieldDescriptor fd = new FieldDescriptor();
                fd.Name = f.FieldName;
                fd.Type = f.FieldType;
                return fd;
            }).ToList(), rules, null, 0, null, null).ToList();

            Fields = results.Select(r => new GPField(r.NewName, r.Field.Type.ToString(), null, null, 0)).ToArray();

            // find the classifier field
            int cf_idx = Records.FindIndex(x => x.Role == FieldRole.Classifier);
            if (cf_idx >= 0)
                _classifier = Records[cf_idx].FieldName;

            // find the label field
            int lf_idx = Records.FindIndex(x => x.Role == FieldRole.Label);
            if (lf_idx >= 0)
                _label = Records[lf_idx].FieldName;

            // find the field used for the label expression
            int le_idx = Records.FindIndex(x => x.Role == FieldRole.None);
            if (le_idx >= 0)
                _labelExpression = Records[le_idx].FieldName;
        }
        internal List<AttributeField> Records { get { return _xml; } }
        internal bool IsEnabled { get { return _isActive; } set { _isActive = value; } }
        internal CIMSymbol Symbol { get { return _oidSymbol; } set { _oidSymbol = value; } }
        internal List<SymbolBinding> RendererClasses { get { return _rendererFields; } }
        internal List<SymbolBinding> LabelSources { get { return _labelFields; } }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public GPField[] Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        public string GeometryType
        {
            // Enum name upper-cased, so Polyline gives "POLYLINE".
            get { return _geomtype.ToString().ToUpper(); }
        }

        public List<Feature> Features
        {
            get { return _features; }
        }

        /// <summary>
        /// One group keyed on the classifier field, with one class per binding whose label and
        /// single matched value are both its SymbolName. When IsEnabled is false the default symbol
        /// is not used, and a null Symbol leaves DefaultSymbol null.
        /// </summary>
        public string GetRenderer()
        {
            CIMUniqueValueRenderer r = new CIMUniqueValueRenderer();
            r.Fields = new string[] { _classifier };
            r.UseDefaultSymbol = IsEnabled;
            r.DefaultSymbol = Symbol?.MakeSymbolReference();
            r.Groups = new CIMUniqueValueGroup[]
            {
                new CIMUniqueValueGroup()
                {
                    Classes = RendererClasses.Select(b =>
                    {
                        var cls = new CIMUniqueValueClass();
                        cls.Label = b.SymbolName;
                        cls.Symbol = b.Symbol.MakeSymbolReference();
                        cls.Values = new CIMUniqueValue[]
                        {
                            new CIMUniqueValue() { FieldValues = new string[] { b.SymbolName } }
                        };
                        return cls;
                    }).ToArray()
                }
            };
            return r.ToJson();
        }

        public string GetLabels()
        {
            // Only point layers get label classes; other geometry types return null.
            if (_geomtype == ArcGIS.Core.Geometry.GeometryType.Point)
            {
                int idx = 0;
                List<CIMLabelClass> labelclasses = new List<CIMLabelClass>();

                // Bracketed field references: bindings A and B give "[A]" and "[B]", making the
                // first class's clause _label + " NOT IN ([A],[B])".
                string[] refs = LabelSources.Select(b => "[" + b.SymbolName + "]").ToArray();

                CIMTextSymbol symbol = CimContext.Instance.MakeTextSymbol(ColorSource.Instance.Black, 10d);
                SymbolFactory.ApplyBackground(symbol);

                // Catch-all class with an empty name and a black 10-point text symbol with
                // background, limited to label values that match no binding; with no bindings its
                // where clause is empty, so it covers every feature.
                labelclasses.Add(_createCIMLabel(++idx, "", symbol,
                    refs.Length != 0 ? _label + " NOT IN (" + string.Join(',', refs) + ")" : ""));

                // One class per label binding, drawn with that binding's own symbol.
                labelclasses.AddRange(LabelSources.Select(b => _createCIMLabel(++idx, b.SymbolName, b.Symbol,
                    _label + "],\" = \",[" + b.SymbolName + "])")));

                // Label classes are serialized to XML and joined with commas inside a
                // GPCodedValueTable wrapper.
                return "<GPCodedValueTable xsi:type='typens:GPCodedValueTable' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:typens='http://www.esri.com/schemas/ArcGIS/10.5'>"
                    + string.Join(",", labelclasses.Select(b => b.ToXml()))
                    + "</GPCodedValueTable>";
            }
            return null;
        }

        private CIMLabelClass _createCIMLabel(int id, string label, CIMSymbol symbol, string xpr)
        {
            CIMLabelClass cls = new CIMLabelClass();
            // GetLabels has already pre-incremented the id, and it is incremented again here, so
            // the catch-all class gets ID 2 and the bindings 3, 4 and so on.
            cls.ID = ++id;
            cls.Name = label;
            cls.TextSymbol = symbol.MakeSymbolReference();
            // Standard and Maplex settings both place labels around the point; Maplex prefers
            // horizontal alignment and gives central and offset locations priority 0.
            cls.StandardLabelPlacementProperties = new CIMStandardLabelPlacementProperties() { 
                FeatureType = ArcGIS.Core.CIM.LabelFeatureType.Point,
                PointPlacementMethod = ArcGIS.Core.CIM.StandardPointPlacementMethod.AroundPoint
            };
            cls.MaplexLabelPlacementProperties = new CIMMaplexLabelPlacementProperties() {
                FeatureType = ArcGIS.Core.CIM.LabelFeatureType.Point,
                PointPlacementMethod = ArcGIS.Core.CIM.MaplexPointPlacementMethod.AroundPoint,
                PreferHorizontalAlignmentForPointFeatures = true,
                PreferVerticalAlignmentForHeightOrElevation = true,
                PriorityOfCentralLocationsForPointFeatures = 0,
                PriorityOfOffsetLocationsForPointFeatures = 0
            };
            cls.WhereClause = xpr;
            // Label text is an Arcade reference to the field chosen in ApplySchema, so that method
            // must run before this.
            cls.Expression = "$feature." + _labelExpression;
            cls.ExpressionEngine = ArcGIS.Core.CIM.LabelExpressionEngine.Arcade;
            cls.UseCodedValue = true;

            return cls;
        }
    }
}
