// Stand-in for the GIS host's SDK: a geodatabase of the project.
using ArcGIS.Desktop.Core;

namespace ArcGIS.Desktop.Catalog {
	public class GDBProjectItem : Item, IProjectItem {
		public GDBProjectItem(string path) : base(path, "GDB") {
		}
	}
}
