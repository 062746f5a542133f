/*
 * Imports KML placemarks of one geometry type, optionally limited to one named group, into a new
 * feature class and a layer over it. The constructor fixes the dataset name. AddToMapAsync must
 * run before the other calls: it creates the class, adds the attribute, symbol-key and label-key
 * fields, records their indexes and creates the layer. WriteRowAsync then inserts one placemark
 * per call through a single reused RowBuffer. ApplySymbolAsync and ApplyLabelAsync grow one shared
 * unique value renderer and the layer's label classes, one distinct value at a time.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Owns the RowBuffer it creates across WriteRowAsync calls, so an instance must be disposed
	/// once writing ends.
	/// </summary>
	internal sealed class KmlLayerImporter : IDisposable
	{
		private List<FieldValidation> _fieldValidations;
		private FeatureFieldKind _rendererField;
		private FeatureFieldKind _labelFilterField;
		/// <summary>
		/// Used for every geometry type despite its name; stays null until AddToMapAsync builds a
		/// layer, so symbol calls before that, or without a container, do nothing.
		/// </summary>
		private CIMUniqueValueRenderer _rendererPolygons;
		/// <summary>
		/// Created on the first WriteRowAsync and reused for every later row; released only by
		/// Dispose.
		/// </summary>
		private RowBuffer _rowBuffer;
		private bool _needsValidation;
		private readonly GeometryType _geometryType;
		/// <summary>
		/// Holds the constructor's name argument unchanged; it keys the SplittedAttributes lookup
		/// and MatchesGeometry, while only its sanitised copy goes into _name.
		/// </summary>
		private readonly string _innerGeometryType;
		private string _name;
		private readonly Tools.KML.KmlImportOptions _options;
		private readonly PushpinMarkerFactory _markerFactory;
		/// <summary>
		/// Set after the default symbol is installed, so later items without a symbol don't rebuild
		/// and reapply the renderer.
		/// </summary>
		private bool _symbolsApplied;
		private SpatialReference _spatialReference;
		private List<SymbolItem> _placemarks;
		private List<SymbolItem> _placemarksPoints;
		private FeatureClass _createdFeatureClass;
		private FeatureLayer _createdFeatureLayer;
		private List<KmlFieldSpec> _attributes;
		/// <summary>
		/// Stays null unless a point layer got a non-empty name field, which keeps ApplyLabelAsync
		/// inert.
		/// </summary>
		private string _labelField;
		internal List<SymbolItem> PrimaryFeatures2
		{
			get => _placemarks;
			set => _placemarks = value;
		}
		internal List<SymbolItem> SecondaryFeatures
		{
			get => _placemarksPoints;
			set => _placemarksPoints = value;
		}
		internal FeatureClass TargetFeatureClass2
		{
			get => _createdFeatureClass;
			private set => _createdFeatureClass = value;
		}
		internal FeatureLayer TargetLayer2
		{
			get => _createdFeatureLayer;
			private set => _createdFeatureLayer = value;
		}
		internal IReadOnlyList<KmlFieldSpec> Attributes
		{
			get { return _attributes; }
		}
		#region IDisposable
		public void Dispose()
		{
			if (_rowBuffer is null)
				return;
			_rowBuffer.Dispose();
		}
		#endregion IDisposable
		internal KmlLayerImporter(
			GeometryType geomType, string name, Tools.KML.KmlImportOptions options, PushpinMarkerFactory markerFactory)
		{
			_geometryType = geomType;
			_innerGeometryType = name;
			_options = options;
			_markerFactory = markerFactory;
			// Example: DatasetName "Kml", name "Roads" and PolylineDatasetName "_L" give
			// "KmlRoads_L" for polylines; a geometry type outside the three cases leaves _name
			// null.
			string validName = "";
			if (_innerGeometryType != null)
				validName = MakeValid(name, _options.OutputGeodatabasePath);
			switch (_geometryType)
			{
				case GeometryType.Polyline:
					_name = options.DatasetName + validName + options.PolylineDatasetName;
					break;
				case GeometryType.Polygon:
					_name = options.DatasetName + validName + options.PolygonDatasetName;
					break;
				case GeometryType.Point:
					_name = options.DatasetName + validName + options.PointDatasetName;
					break;
			}
			PrimaryFeatures2 = new List<SymbolItem>();
			SecondaryFeatures = new List<SymbolItem>();
		}
		// Creates the layer's feature class in the output workspace, with the attributes kept for it (those of its folder when the
		// import is split by folders), the symbol key and, for points, the label key; then adds a layer over it to the container,
		// rendered by unique values of the symbol key and, for points, labelled with the placemark names.
		internal async Task AddToMapAsync(ILayerContainerEdit container, string nameField, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker)
		{
			// Rows written later are projected into this same reference before insertion.
			_spatialReference = SpatialReferences.WGS84;
			List<KmlFieldSpec> folderFields = null;
			if (_innerGeometryType != null && _options.SplittedAttributes != null)
				_options.SplittedAttributes.TryGetValue(_innerGeometryType, out folderFields);
			// Falls back from the group's own field list, to a copy of the common list, to an
			// empty list.
			_attributes = folderFields ?? _options.CommonAttributes?.ToList() ?? new List<KmlFieldSpec>();
			_rendererField = FeatureFieldKind.ObjectIdKind;
			// Only point layers get a label-key field; for other types it stays null and every
			// label step skips.
			_labelFilterField = _geometryType == GeometryType.Point ? FeatureFieldKind.Labeling : null;
			string workspace = String.IsNullOrEmpty(_options.OutputFeatureDatasetName)
				? _options.OutputGeodatabasePath
				: System.IO.Path.Combine(_options.OutputGeodatabasePath, _options.OutputFeatureDatasetName);
			DatasetCreator.DatasetResult created = await DatasetCreator.CreateFeatureClassAsync(workspace, _name, _geometryType, _spatialReference,
				null, _options.KeepZCoordinate, false, null, null, cancelTracker);
			// If the created path can't be resolved or opened, TargetFeatureClass2 stays null and
			// the method returns without fields or layer.
			await QueuedTask.Run(() =>
			{
				if (DatasetUtilities.TryGetDatasetSource(created.OutputPath, out Datastore datastore, out FeatureDatasetDefinition _, out string datasetName)
					&& datastore.TryOpenDataset(datasetName, out FeatureClass featureClass))
					TargetFeatureClass2 = featureClass;
			});
			if (TargetFeatureClass2 == null)
				return;
			// Attribute specs and both key fields share FieldDescriptor2, so all are added in one
			// pass; the null label field of non-point layers is dropped here.
			List<FieldDescriptor2> fields = _attributes.Cast<FieldDescriptor2>().Append(_rendererField).Append(_labelFilterField).Where(f => f != null).ToList();
			foreach (FieldDescriptor2 field in fields)
				await TargetFeatureClass2.AddField(field.FieldName, field.DataType, 0, 0, field.Length.GetValueOrDefault());
			// Indexes are looked up only after all fields exist; a name that was not found gets
			// -1, which SetFieldValue treats as absent.
			await QueuedTask.Run(() =>
			{
				TableDefinition definition = TargetFeatureClass2.GetDefinition();
				foreach (FieldDescriptor2 field in fields)
					field.Index = definition.FindField(field.FieldName);
			});
			if (container == null)
				return;
			TargetLayer2 = await QueuedTask.Run(() => LayerFactory.Instance.CreateLayer<FeatureLayer>(
				new FeatureLayerCreationParams(TargetFeatureClass2) { Name = _name }, container));
			// The renderer starts with no groups and is not set on the layer until
			// ApplySymbolAsync runs.
			_rendererPolygons = new CIMUniqueValueRenderer { Fields = new[] { _rendererField.FieldName }, Groups = Array.Empty<CIMUniqueValueGroup>() };
			if (_labelFilterField != null && !String.IsNullOrEmpty(nameField))
			{
				_labelField = nameField;
				await QueuedTask.Run(() => StyleLabelingForPlacemarkName(TargetLayer2));
			}
		}
		/// <summary>
		/// String.Equals treats two null names as equal, so an importer made without a name matches
		/// any other null-name request of the same shape type.
		/// </summary>
		internal bool MatchesGeometry(GeometryType geomType, string name)
		{
			if (String.Equals(_innerGeometryType, name) == false)
				return false;
			return TargetFeatureClass2.GetDefinition().GetShapeType() == geomType;
		}
		/// <summary>
		/// Sets up the layer's first label class, whose expression is a decoded prefix followed by
		/// the chosen name field.
		/// </summary>
		private void StyleLabelingForPlacemarkName(FeatureLayer createdFeatureLayer)
		{
			var lc = createdFeatureLayer.LabelClasses.FirstOrDefault();
			lc.SetWhereClause(StringResourceDecoder.Decrypt("", 58160));
			lc.SetExpression(StringResourceDecoder.Decrypt("", 61621) + _labelField);
			var textSymbol = SymbolFactory.Instance.ConstructTextSymbol(ColorFactory.Instance.BlackRGB);
			ApplyHalo(textSymbol);
			lc.SetTextSymbol(textSymbol);
		}
		/// <summary>
		/// Line and polygon defaults use grey 175,175,175 at alpha 100, polygons with a darker 110
		/// outline; an unlisted type returns null and no default symbol is set.
		/// </summary>
		private CIMSymbol CreateDefaultSymbol(GeometryType geometryType)
		{
			switch (geometryType)
			{
				case GeometryType.Point:
					CIMPictureMarker marker = _markerFactory.CreateDefaultMarker(1f);
					return SymbolFactory.Instance.ConstructPointSymbol(marker);
				case GeometryType.Polyline:
					return SymbolFactory.Instance.ConstructLineSymbol(
						ColorFactory.Instance.CreateRGBColor(175, 175, 175, 100), 1, SimpleLineStyle.Solid);
				case GeometryType.Polygon:
					return SymbolFactory.Instance.ConstructPolygonSymbol(
						SymbolFactory.Instance.ConstructSolidFill(ColorFactory.Instance.CreateRGBColor(175, 175, 175, 100)),
						SymbolFactory.Instance.ConstructStroke(ColorFactory.Instance.CreateRGBColor(110, 110, 110, 100), 1, SimpleLineStyle.Solid));
				default:
					return null;
			}
		}
		/// <summary>
		/// Each call projects and simplifies the geometry, sets the shape, attribute and key values
		/// on the shared buffer, then inserts and immediately disposes the new row; any exception
		/// is logged, so a failing placemark is skipped without stopping the import.
		/// </summary>
		internal async Task WriteRowAsync(Geometry geometry, Dictionary<KmlFieldSpec, object> values, Dictionary<RenderMode, object> labelValues)
		{
			try
			{
				if (_rowBuffer == null)
					_rowBuffer = await QueuedTask.Run(() => TargetFeatureClass2.CreateRowBuffer());
				if (_rowBuffer == null)
					return;
				await QueuedTask.Run(() =>
				{
					geometry = GeometryExtensions.ProjectTo(geometry, _spatialReference);
					geometry = GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
					_rowBuffer[StringResourceDecoder.Decrypt("", 60152)] = geometry;
					foreach (KeyValuePair<KmlFieldSpec, object> pair in values)
						SetFieldValue(pair.Key, _rowBuffer, pair.Value);
					foreach (KeyValuePair<RenderMode, object> pair in labelValues)
					{
						// Symbol values go to the renderer key and Labeling values to the label
						// key; any other mode yields null, which SetFieldValue ignores.
						FeatureFieldKind field;
						if (pair.Key == RenderMode.Symbol)
							field = _rendererField;
						else if (pair.Key == RenderMode.Labeling)
							field = _labelFilterField;
						else
							field = null;
						SetFieldValue(field, _rowBuffer, pair.Value);
					}
					TargetFeatureClass2.CreateRow(_rowBuffer).Dispose();
				});
			}
			catch (Exception ex)
			{
				SingletonHolder0275.LogException(ex);
			}
		}
		/// <summary>
		/// Leaves the field unset when the descriptor is null, has no index or a negative one,
		/// isn't found in the buffer by case-insensitive name, or converts to null; the final write
		/// uses the buffer's own ordinal for the name.
		/// </summary>
		private static void SetFieldValue(FieldDescriptor2 field, RowBuffer rowBuffer, object value)
		{
			try
			{
				if (field == null)
					return;
				int? index = field.Index;
				if (!index.HasValue || rowBuffer == null)
					return;
				if (index.Value < 0)
					return;
				string fieldName = field.FieldName;
				Field target = rowBuffer.GetFields().FirstOrDefault(f =>
					String.Equals(f.Name, fieldName, StringComparison.InvariantCultureIgnoreCase));
				if (target == null)
					return;
				object converted = FieldValueConverter.ConvertValue(target, value);
				if (converted == null)
					return;
				int ordinal = rowBuffer.FindField(fieldName);
				rowBuffer[ordinal] = converted;
			}
			catch (Exception ex)
			{
				SingletonHolder0275.LogException(ex);
			}
		}
		#region Symbols
		/// <summary>
		/// A missing item or symbol installs the default symbol once; otherwise one unique value
		/// class is added per distinct value, matched by its label, so repeating a value leaves the
		/// renderer unchanged.
		/// </summary>
		internal async Task ApplySymbolAsync(string value, SymbolItem item)
		{
			if (_rendererPolygons == null)
				return;
			FeatureLayer layer = TargetLayer2;
			if (layer == null)
				return;
			if (item == null || item.Symbol == null)
			{
				if (_symbolsApplied)
					return;
				CIMSymbol symbol = await QueuedTask.Run(() => CreateDefaultSymbol(TargetFeatureClass2.GetDefinition().GetShapeType()));
				if (symbol != null)
					_rendererPolygons.DefaultSymbol = symbol.MakeSymbolReference();
				_rendererPolygons.UseDefaultSymbol = true;
				await QueuedTask.Run(() => layer.SetRenderer(_rendererPolygons));
				_symbolsApplied = true;
				return;
			}
			try
			{
				if (_rendererField == null || !_rendererField.Index.HasValue)
					return;
				// All classes go into a single group whose heading is the symbol-key field name;
				// it is created on the first real symbol.
				CIMUniqueValueGroup group = _rendererPolygons.Groups.FirstOrDefault(g => g.Heading == _rendererField.FieldName);
				if (group == null)
				{
					group = new CIMUniqueValueGroup { Heading = _rendererField.FieldName };
					List<CIMUniqueValueGroup> groups = _rendererPolygons.Groups.ToList();
					groups.Add(group);
					_rendererPolygons.Groups = groups.ToArray();
				}
				if (group.Classes == null)
					group.Classes = Array.Empty<CIMUniqueValueClass>();
				CIMUniqueValueClass existingClass = group.Classes.FirstOrDefault(c => c.Label == value);
				if (existingClass != null)
					return;
				CIMObject source = item.Symbol.Symbol;
				await QueuedTask.Run(() =>
				{
					CIMSymbol symbol = null;
					// The symbol is built from the item's CIM type: picture marker to point
					// symbol, solid fill to polygon with the owner's line style as outline or a
					// null stroke, stroke to line symbol; any other type adds no class.
					if (source is CIMPictureMarker marker)
					{
						symbol = SymbolFactory.Instance.ConstructPointSymbol(marker);
					}
					else if (source is CIMSolidFill fill)
					{
						KmlLineStyle lineStyle = item.Owner.LineStyle;
						var outline = lineStyle != null ? CimSymbolBuilder.CreateSolidStroke(lineStyle) : null;
						symbol = SymbolFactory.Instance.ConstructPolygonSymbol(fill,
							outline != null ? outline.Symbol as CIMStroke : SymbolFactory.Instance.ConstructNullStroke());
					}
					else if (source is CIMStroke stroke)
					{
						symbol = SymbolFactory.Instance.ConstructLineSymbol(stroke);
					}
					if (symbol == null)
						return;
					CIMUniqueValueClass uniqueClass = new CIMUniqueValueClass
					{
						Symbol = symbol.MakeSymbolReference(),
						Values = new[] { new CIMUniqueValue { FieldValues = new[] { value } } },
						Label = value
					};
					List<CIMUniqueValueClass> classes = group.Classes.ToList();
					classes.Add(uniqueClass);
					group.Classes = classes.ToArray();
					// The renderer is set again after each addition so the layer shows the new
					// class.
					layer.SetRenderer(_rendererPolygons);
				});
			}
			catch (Exception ex)
			{
				// On failure the renderer falls back to the default symbol for unmatched values
				// before the exception is logged.
				_rendererPolygons.UseDefaultSymbol = true;
				await QueuedTask.Run(() => layer.SetRenderer(_rendererPolygons));
				SingletonHolder0275.LogException(ex);
			}
		}
		#endregion Symbols
		/// <summary>
		/// Adds one label class per distinct name, compared case-insensitively, filtered to
		/// features whose label key holds that name; single quotes are doubled for the SQL literal,
		/// so O'Hara becomes O''Hara.
		/// </summary>
		internal async Task ApplyLabelAsync(string name, SymbolItem item)
		{
			if (item == null || String.IsNullOrEmpty(_labelField))
				return;
			if (_labelFilterField == null || !_labelFilterField.Index.HasValue)
				return;
			FeatureLayer layer = TargetLayer2;
			if (layer == null)
				return;
			try
			{
				LabelClass existing = layer.LabelClasses.FirstOrDefault(lc =>
					String.Equals(lc.Name, name, StringComparison.OrdinalIgnoreCase));
				if (existing != null)
					return;
				await QueuedTask.Run(() =>
				{
					layer.AddLabelClass(name);
					LabelClass labelClass = layer.LabelClasses.FirstOrDefault(lc =>
						String.Equals(lc.Name, name, StringComparison.OrdinalIgnoreCase));
					if (labelClass == null)
						return;
					labelClass.SetExpression(StringResourceDecoder.Decrypt("", 58758) + _labelField);
					string quotedName = name?.Replace("'", "''");
					labelClass.SetWhereClause(_labelFilterField.FieldName + StringResourceDecoder.Decrypt("", 58551) + quotedName + StringResourceDecoder.Decrypt("", 59788));
					CIMTextSymbol textSymbol = item.Symbol?.Symbol as CIMTextSymbol;
					// Without a text symbol the class is kept but hidden.
					if (textSymbol == null)
					{
						labelClass.SetVisibility(false);
					}
					else
					{
						ApplyHalo(textSymbol);
						labelClass.SetTextSymbol(textSymbol);
					}
					// Records the name in the first label class's filter as well.
					AppendLabelFilterValue(name);
				});
			}
			catch (Exception ex)
			{
				SingletonHolder0275.LogException(ex);
			}
		}
		/// <summary>
		/// Gives a yellow halo of size 1 with the text's own alpha and a zero-width outline.
		/// </summary>
		private static void ApplyHalo(CIMTextSymbol textSymbol)
		{
			CIMColor haloColor = ColorFactory.Instance.YellowRGB;
			haloColor.Alpha = textSymbol.GetColor().Alpha;
			CIMPolygonSymbol haloSymbol = SymbolFactory.Instance.ConstructPolygonSymbol(haloColor);
			CIMSolidStroke outline = haloSymbol.SymbolLayers.OfType<CIMSolidStroke>().FirstOrDefault();
			if (outline != null)
				outline.Width = 0;
			textSymbol.HaloSymbol = haloSymbol;
			textSymbol.HaloSize = 1;
		}
		/// <summary>
		/// Reads the value list held in capture group 1 of the first label class's where clause,
		/// appends the newly quoted value, and writes the rebuilt clause back, so that clause
		/// collects every name passed to ApplyLabelAsync.
		/// </summary>
		private void AppendLabelFilterValue(string value)
		{
			FeatureLayer layer = TargetLayer2;
			if (layer == null)
				return;
			LabelClass labelClass = layer.LabelClasses.FirstOrDefault();
			string pattern = StringResourceDecoder.Decrypt("", 61157) + _labelFilterField.FieldName + StringResourceDecoder.Decrypt("", 63389);
			string existingValues = new Regex(pattern).Match(labelClass.GetWhereClause()).Groups[1].Value.Trim();
			string quotedValue = value?.Replace("'", "''");
			string values;
			// An empty list starts with this value alone; otherwise it is appended after a
			// separator.
			if (String.IsNullOrEmpty(existingValues))
				values = StringResourceDecoder.Decrypt("", 62565) + quotedValue + StringResourceDecoder.Decrypt("", 62565);
			else
				values = existingValues + StringResourceDecoder.Decrypt("", 61509) + quotedValue + StringResourceDecoder.Decrypt("", 62565);
			labelClass.SetWhereClause(_labelFilterField.FieldName + StringResourceDecoder.Decrypt("", 58369) + values + StringResourceDecoder.Decrypt("", 63389));
		}
		/// <summary>
		/// Returns "" for null or empty names and the name unchanged when the workspace has no
		/// profile; otherwise each invalid character becomes an underscore, so "A/B" becomes "A_B"
		/// if '/' is invalid there.
		/// </summary>
		private static string MakeValid(string name, string workspacePath)
		{
			if (String.IsNullOrEmpty(name))
				return "";
			FieldTypeProfile profile = FieldTypeProfile.ForWorkspace(workspacePath);
			if (profile == null)
				return name;
			StringBuilder builder = new StringBuilder(name);
			HashSet<char> invalidChars = profile.InvalidCharacters.ToHashSet();
			if (invalidChars != null && invalidChars.Count > 0)
			{
				foreach (char invalidChar in invalidChars)
					builder.Replace(invalidChar, '_');
			}
			return builder.ToString();
		}
	}
}
