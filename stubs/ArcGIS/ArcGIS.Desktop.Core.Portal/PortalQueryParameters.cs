// Stand-in for the GIS host's SDK: a search of a portal's content: the query text, the extent to meet, the order and the page (held).
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Core.Portal {
	public class PortalQueryParameters {
		public PortalQueryParameters(string query) => Query = query;

		public string Query { get; set; }
		public Envelope Extent { get; set; }
		public string SortField { get; set; }
		public string SortOrder { get; set; }
		public int StartIndex { get; set; } = 1;
		public int Limit { get; set; }
	}
}
