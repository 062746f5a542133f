// Stand-in for the GIS host's SDK: the items a portal search found.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Core.Portal {
	public class PortalQueryResultSet<T> {
		public PortalQueryResultSet(IReadOnlyList<T> results) => Results = results;

		public IReadOnlyList<T> Results { get; }
	}
}
