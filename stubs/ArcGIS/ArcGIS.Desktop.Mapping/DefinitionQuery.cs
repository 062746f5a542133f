// Stand-in for the GIS host's SDK: a named definition query (where clause) of a layer or table.
namespace ArcGIS.Desktop.Mapping {
	public class DefinitionQuery {
		public DefinitionQuery() {
		}

		public DefinitionQuery(string name, string whereClause) {
			Name = name;
			WhereClause = whereClause;
		}

		public string Name { get; set; }

		public string WhereClause { get; set; }
	}
}
