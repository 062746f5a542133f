// Stand-in for the GIS host's SDK: what is dragged out of the contents view: the map members dragged, as given.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping.TOC {
	public class TOCDragPayload {
		public TOCDragPayload(IEnumerable<MapMember> members) {
			Members = members?.ToList() ?? new List<MapMember>();
		}

		public IReadOnlyList<MapMember> Members { get; }
	}
}
