// Stand-in for the GIS host's SDK: the host's dialog to pick where to save an item.
namespace ArcGIS.Desktop.Catalog {
	public class SaveItemDialog : ItemDialog {
		public string DefaultExt { get; set; }

		public bool OverwritePrompt { get; set; }

		public string FilePath { get; protected set; }
	}
}
