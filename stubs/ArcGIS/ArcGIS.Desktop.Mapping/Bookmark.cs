// Stand-in for the GIS host's SDK: a bookmark of a map, made from its definition.
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class Bookmark {
		private readonly CIMBookmark _definition;

		internal Bookmark(CIMBookmark definition) {
			_definition = definition;
		}

		public string Name => _definition.Name;

		public CIMBookmark GetDefinition() => _definition;
	}
}
