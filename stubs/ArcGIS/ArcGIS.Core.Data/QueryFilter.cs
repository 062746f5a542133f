// Stand-in for the GIS host's SDK: a filter on the rows of a table (object ids, where clause, fields asked for); a where clause isn't evaluated.
using System.Collections.Generic;

namespace ArcGIS.Core.Data {
	public class QueryFilter {
		public IReadOnlyList<long> ObjectIDs { get; set; } = new List<long>();
		public string WhereClause { get; set; } = "";
		public string SubFields { get; set; } = "*";
		// Held; shapes come back as stored (no projection engine).
		public ArcGIS.Core.Geometry.SpatialReference OutputSpatialReference { get; set; }
		public QueryFilter Clone() => (QueryFilter)MemberwiseClone();
	}
}
