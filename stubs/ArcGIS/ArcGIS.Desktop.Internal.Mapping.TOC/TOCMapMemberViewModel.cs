// Stand-in for the GIS host's SDK: the node of a map member in a contents view.
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping.TOC {
	public class TOCMapMemberViewModel : TOCNode {
		public TOCMapMemberViewModel(MapMember mapMember, Map map, object hostPane) {
			MapMember = mapMember;
			Map = map;
			HostPane = hostPane;
		}

		public MapMember MapMember { get; }

		public Map Map { get; }

		public object HostPane { get; }
	}
}
