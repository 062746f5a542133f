// Stand-in for the GIS host's SDK: an item of the catalog (a path with a name and type), held and handed back.
using System.IO;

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

		// What the host's item index holds about the item (ItemInfoUtil): nothing is indexed here, so it is empty.
		internal ESRI.ArcGIS.ItemIndex.ItemInfoValue InfoValue { get; } = new ESRI.ArcGIS.ItemIndex.ItemInfoValue();
	}
}
