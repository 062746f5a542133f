// Stand-in for the GIS host's SDK: a folder connection of the project.
using ArcGIS.Desktop.Core;

namespace ArcGIS.Desktop.Catalog {
	public class FolderConnectionProjectItem : Item, IProjectItem {
		public FolderConnectionProjectItem(string path) : base(path, "Folder") {
		}
	}
}
