// Stand-in for the GIS host's SDK: a table of a map: its table, definition, definition queries, selection count and editable flag are held.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public class StandaloneTable : MapMember, IDisplayTable, ITableDefinitionQueries {
		// The map or group layer that holds it, found among the maps made.
		public IStandaloneTableContainer Parent {
			get {
				var map = Map;
				if (map == null) return null;
				if (map.Tables.Contains(this)) return map;
				return map.GetLayersAsFlattenedList().OfType<GroupLayer>().FirstOrDefault(group => group.StandaloneTables.Contains(this));
			}
		}

		public bool IsSelectable { get; private set; } = true;

		public void SetSelectable(bool selectable) => IsSelectable = selectable;

		private readonly Table _table;

		private readonly DisplayTableRows _rows;

		public StandaloneTable(Table table = null) {
			_table = table;
			_rows = new DisplayTableRows(table);
		}

		public Table GetTable() => _table;

		private CIMStandaloneTable _definition;

		// Its definition (null until set).
		public CIMStandaloneTable GetDefinition() => _definition;

		public void SetDefinition(CIMStandaloneTable definition) => _definition = definition;

		public bool IsEditable { get; private set; } = true;

		public void SetEditable(bool editable) => IsEditable = editable;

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

		public IReadOnlyList<FieldDescription> GetFieldDescriptions() => _rows.GetFieldDescriptions();

		public void SetFieldDescriptions(IEnumerable<FieldDescription> fieldDescriptions) => _rows.SetFieldDescriptions(fieldDescriptions);

		public IReadOnlyList<string> GetDisplayExpressions(IEnumerable<long> oids) => _rows.GetDisplayExpressions(oids, null);

		public IReadOnlyList<DefinitionQuery> GetDefinitionQueries() => _definitionQueries;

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

		public void InsertDefinitionQuery(DefinitionQuery definitionQuery, bool makeDefault = true) {
			_definitionQueries.Add(definitionQuery);
			if(makeDefault)
				ActiveDefinitionQuery = definitionQuery;
		}
	}
}
