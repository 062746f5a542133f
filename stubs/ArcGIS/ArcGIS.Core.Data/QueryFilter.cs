// Stand-in for the GIS host's SDK: a filter on the rows of a table (object ids, where clause).
using System.Collections.Generic;

namespace ArcGIS.Core.Data {
	public class QueryFilter {
		public IReadOnlyList<long> ObjectIDs { get; set; } = new List<long>();
		public string WhereClause { get; set; } = "";
	}
}
