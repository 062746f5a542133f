// Stand-in for the GIS host's SDK: creates catalog items for paths: a folder connection for a folder (a geodatabase item for a
// .gdb folder), a plain item otherwise.
using System.IO;
using ArcGIS.Desktop.Catalog;

namespace ArcGIS.Desktop.Core {
	public class ItemFactory {
		public enum ItemType {
			PathItem = 0,
			PortalItem = 1,
			PortalFolderItem = 2
		}

		public static ItemFactory Instance { get; } = new ItemFactory();

		public Item Create(string itemPath, ItemType itemType = ItemType.PathItem) =>
			!Directory.Exists(itemPath) ? new Item(itemPath)
			: itemPath.TrimEnd('\\', '/').EndsWith(".gdb", System.StringComparison.OrdinalIgnoreCase) ? new GDBProjectItem(itemPath)
			: new FolderConnectionProjectItem(itemPath);
	}
}
