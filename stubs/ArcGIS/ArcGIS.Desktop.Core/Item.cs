// Stand-in for the GIS host's SDK: an item of the catalog (a path with a name and type), held and handed back; a folder's items
// are the files and folders in it.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ArcGIS.Desktop.Core {
	public class Item {
		public Item(string path, string type = null) {
			Path = path;
			Name = System.IO.Path.GetFileName(path?.TrimEnd('\\', '/'));
			Type = type;
		}

		public string Name { get; set; }

		public string Path { get; }

		public string Type { get; }

		// The type given, else "Folder" for a folder and the extension for a file.
		public string TypeID => Type ?? (Directory.Exists(Path) ? "Folder" : System.IO.Path.GetExtension(Path)?.ToLowerInvariant());

		public virtual bool IsContainer => Directory.Exists(Path);

		public virtual IEnumerable<Item> GetItems() => Directory.Exists(Path)
			? Directory.EnumerateFileSystemEntries(Path).OrderBy(entry => entry).Select(entry => ItemFactory.Instance.Create(entry)).ToList()
			: Enumerable.Empty<Item>();

		// What the host's item index holds about the item (ItemInfoUtil): nothing is indexed here, so it is empty.
		internal ESRI.ArcGIS.ItemIndex.ItemInfoValue InfoValue { get; } = new ESRI.ArcGIS.ItemIndex.ItemInfoValue();
	}
}
