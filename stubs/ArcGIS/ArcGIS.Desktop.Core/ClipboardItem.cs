// Stand-in for the GIS host's SDK: a catalog item put on the clipboard: its index values and catalog path, as given.
using ESRI.ArcGIS.ItemIndex;

namespace ArcGIS.Desktop.Core {
	public class ClipboardItem {
		public ItemInfoValue ItemInfoValue { get; set; }
		public string CatalogPath { get; set; }
	}
}
