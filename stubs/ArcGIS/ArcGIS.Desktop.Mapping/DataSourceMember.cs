// Stand-in for the GIS host's SDK: a node of the contents listed by data source: the layers and tables that draw on one data source, as given.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Desktop.Mapping {
	public class DataSourceMember {
		private readonly List<MapMember> _children;

		public DataSourceMember(IEnumerable<MapMember> children) {
			_children = children?.ToList() ?? new List<MapMember>();
		}

		public IReadOnlyList<Layer> Layers => _children.OfType<Layer>().ToList();

		public IReadOnlyList<MapMember> GetChildren() => _children;
	}
}
