// Stand-in for the GIS host's SDK: a child node under a map member in a contents view, showing one item of it.
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping.TOC {
	public class MapMemberTOCNode : TOCNode {
		public MapMemberTOCNode(object item, Map map, object hostPane, TOCMapMemberViewModel parent) {
			Item = item;
			Map = map;
			HostPane = hostPane;
			Parent = parent;
		}

		public object Item { get; }

		public Map Map { get; }

		public object HostPane { get; }

		public TOCMapMemberViewModel Parent { get; }
	}
}
