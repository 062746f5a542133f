// Stand-in for the GIS host's SDK: what the host's item index holds about an item (the values it was given; empty by default).
namespace ESRI.ArcGIS.ItemIndex {
	public class ItemInfoValue {
		public string browseDialogOnly;
		public string lastModifiedTime;
	}
}
