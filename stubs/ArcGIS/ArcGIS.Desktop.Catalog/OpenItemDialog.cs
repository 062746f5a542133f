// Stand-in for the GIS host's SDK: the host's dialog to pick items to open.
namespace ArcGIS.Desktop.Catalog {
	public class OpenItemDialog : ItemDialog {
		public bool MultiSelect { get; set; }
	}
}
