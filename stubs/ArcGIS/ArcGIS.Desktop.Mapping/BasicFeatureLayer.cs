// Stand-in for the GIS host's SDK: a feature layer of a map: its table, definition queries, selection count and editable/selectable flags are held; a search is its table's.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Mapping {
	public abstract class BasicFeatureLayer : Layer, IDisplayTable, ITableDefinitionQueries {
		private readonly Table _table;

		private readonly DisplayTableRows _rows;

		protected BasicFeatureLayer(Table table = null) {
			_table = table;
			_rows = new DisplayTableRows(table);
		}

		public Table GetTable() => _table;

		public bool IsEditable { get; private set; } = true;

		public void SetEditable(bool editable) => IsEditable = editable;

		public bool IsSelectable { get; private set; } = true;

		public void SetSelectable(bool selectable) => IsSelectable = selectable;

		// Visible, in a visible group at every level, in the view's map (no scale range is drawn against here).
		public bool IsVisibleInView(MapView mapView) {
			if (mapView?.Map == null || !mapView.Map.GetLayersAsFlattenedList().Contains(this)) return false;
			for (Layer layer = this; layer != null; layer = layer.Parent as Layer)
				if (!layer.IsVisible) return false;
			return true;
		}

		// The shape type of the layer's feature class (null geometry for a table without shapes).
		public esriGeometryType ShapeType => (_table?.GetDefinition() as FeatureClassDefinition)?.GetShapeType() switch {
			GeometryType.Point => esriGeometryType.esriGeometryPoint,
			GeometryType.Multipoint => esriGeometryType.esriGeometryMultipoint,
			GeometryType.Polyline => esriGeometryType.esriGeometryPolyline,
			GeometryType.Polygon => esriGeometryType.esriGeometryPolygon,
			GeometryType.Envelope => esriGeometryType.esriGeometryEnvelope,
			GeometryType.Multipatch => esriGeometryType.esriGeometryMultiPatch,
			_ => esriGeometryType.esriGeometryNull
		};

		// The envelope of its features' shapes (only the selected ones when asked).
		public override Envelope QueryExtent(bool selectionOnly = false) {
			var builder = new EnvelopeBuilderEx(GetSpatialReference());
			if (_table == null) return builder.ToGeometry();
			var cursor = _table.Search(selectionOnly ? new QueryFilter { ObjectIDs = GetSelection().GetObjectIDs() } : null);
			int shape = _table.GetDefinition().GetFields().ToList().FindIndex(field => field.FieldType == FieldType.Geometry);
			if (shape >= 0 && !(selectionOnly && GetSelection().GetCount() == 0))
				while (cursor.MoveNext())
					if (cursor.Current[shape] is Geometry geometry && !geometry.IsEmpty) builder.Union(geometry.Extent);
			return builder.ToGeometry();
		}

		public override SpatialReference GetSpatialReference() => (_table?.GetDefinition() as FeatureClassDefinition)?.GetSpatialReference();

		// The where clause of the active definition query.
		public string DefinitionQuery => ActiveDefinitionQuery?.WhereClause ?? string.Empty;

		private readonly List<DefinitionQuery> _definitionQueries = new List<DefinitionQuery>();

		public IReadOnlyList<DefinitionQuery> DefinitionQueries => _definitionQueries;

		public DefinitionQuery ActiveDefinitionQuery { get; private set; }

		private int? _selectionCount;

		// The rows selected (a count set by a test stands for a selection without rows).
		public int SelectionCount { get => _selectionCount ?? _rows.SelectionCount; set => _selectionCount = value; }

		public RowCursor Search(QueryFilter queryFilter = null, TimeRange timeRange = null, RangeExtent rangeExtent = null, CIMFloorFilterSettings floorFilterSettings = null) => _rows.Search(queryFilter);

		public Selection GetSelection() => _rows.GetSelection();

		public Selection Select(QueryFilter queryFilter = null, SelectionCombinationMethod method = SelectionCombinationMethod.New) {
			_selectionCount = null;
			return _rows.Select(queryFilter, method);
		}

		public void ClearSelection() => _rows.SetSelection(null);

		// Its selection becomes the selection's ids.
		public void SetSelection(Selection selection) => _rows.SetSelection(selection);

		public IReadOnlyList<FieldDescription> GetFieldDescriptions() => _rows.GetFieldDescriptions();

		public void SetFieldDescriptions(IEnumerable<FieldDescription> fieldDescriptions) => _rows.SetFieldDescriptions(fieldDescriptions);

		public IReadOnlyList<string> GetDisplayExpressions(IEnumerable<long> oids) =>
			_rows.GetDisplayExpressions(oids, (GetDefinition() as CIMBasicFeatureLayer)?.FeatureTable?.DisplayField);

		public IReadOnlyList<DefinitionQuery> GetDefinitionQueries() => _definitionQueries;

		public DefinitionQuery GetDefinitionQuery() => ActiveDefinitionQuery;

		public string FormatDefinitionQuery(bool includeName) => ActiveDefinitionQuery == null ? string.Empty : includeName ? $"{ActiveDefinitionQuery.Name}: {ActiveDefinitionQuery.WhereClause}" : ActiveDefinitionQuery.WhereClause ?? string.Empty;

		public void SetDefinitionQueries(IEnumerable<DefinitionQuery> definitionQueries) {
			_definitionQueries.Clear();
			_definitionQueries.AddRange(definitionQueries);
			if(ActiveDefinitionQuery != null && !_definitionQueries.Contains(ActiveDefinitionQuery))
				ActiveDefinitionQuery = null;
		}

		public void RemoveAllDefinitionQueries() {
			_definitionQueries.Clear();
			ActiveDefinitionQuery = null;
		}

		public void SetActiveDefinitionQuery(string definitionQueryName) => ActiveDefinitionQuery = _definitionQueries.FirstOrDefault(query => query.Name == definitionQueryName);

		// The active definition query becomes one with that where clause.
		public void SetDefinitionQuery(string whereClause) => InsertDefinitionQuery(new DefinitionQuery { WhereClause = whereClause }, true);

		// The definition filters of its definition's feature table (none when it has none).
		public IReadOnlyList<CIMDefinitionFilter> GetDefinitionFilters() =>
			(GetDefinition() as CIMBasicFeatureLayer)?.FeatureTable?.DefinitionFilters ?? new CIMDefinitionFilter[0];

		public void InsertDefinitionQuery(DefinitionQuery definitionQuery, bool makeDefault = true) {
			_definitionQueries.Add(definitionQuery);
			if(makeDefault)
				ActiveDefinitionQuery = definitionQuery;
		}
	}
}
