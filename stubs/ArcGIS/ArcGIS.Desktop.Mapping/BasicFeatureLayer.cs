// Stand-in for the GIS host's SDK: a feature layer of a map: its table, definition queries and selection count are held.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public abstract class BasicFeatureLayer : Layer, IDisplayTable {
		private readonly Table _table;

		protected BasicFeatureLayer(Table table = null) {
			_table = table;
		}

		public Table GetTable() => _table;

		private readonly List<DefinitionQuery> _definitionQueries = new List<DefinitionQuery>();

		public IReadOnlyList<DefinitionQuery> DefinitionQueries => _definitionQueries;

		public DefinitionQuery ActiveDefinitionQuery { get; private set; }

		public int SelectionCount { get; set; }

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

		public void InsertDefinitionQuery(DefinitionQuery definitionQuery, bool makeDefault = true) {
			_definitionQueries.Add(definitionQuery);
			if(makeDefault)
				ActiveDefinitionQuery = definitionQuery;
		}
	}
}
