// Stand-in for the GIS host's SDK: an item of a portal's content: what describes it and its extent (held; the host's part makes them).
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Core.Portal {
	public class PortalItem {
		public string ID { get; set; }
		public string Title { get; set; }
		public string Name { get; set; }
		public string Summary { get; set; }
		public string Description { get; set; }
		public List<string> Tags { get; set; } = new List<string>();
		public PortalItemType ItemType { get; set; }
		public PortalAccess Access { get; set; }
		public string Url { get; set; }
		public Envelope Extent { get; set; }
	}
}
