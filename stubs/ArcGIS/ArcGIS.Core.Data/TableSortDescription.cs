// Stand-in for the GIS host's SDK: how a table's rows are sorted: the fields in turn, and the filter the rows pass.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class TableSortDescription {
		public TableSortDescription(IEnumerable<SortDescription> sortDescriptions) {
			SortDescriptions = sortDescriptions.ToList();
		}

		public IReadOnlyList<SortDescription> SortDescriptions { get; }

		public QueryFilter QueryFilter { get; set; }
	}
}
