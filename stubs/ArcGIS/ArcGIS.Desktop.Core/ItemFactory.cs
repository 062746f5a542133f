// Stand-in for the GIS host's SDK: creates catalog items for paths.
namespace ArcGIS.Desktop.Core {
	public class ItemFactory {
		public enum ItemType {
			PathItem = 0,
			PortalItem = 1,
			PortalFolderItem = 2
		}

		public static ItemFactory Instance { get; } = new ItemFactory();

		public Item Create(string itemPath, ItemType itemType = ItemType.PathItem) => new Item(itemPath);
	}
}
