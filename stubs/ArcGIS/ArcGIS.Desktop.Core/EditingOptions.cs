// Stand-in for the GIS host's SDK: the application's editing options (held).
namespace ArcGIS.Desktop.Core {
	public class EditingOptions {
		public bool EnableEditingFromEditTab { get; set; }
	}
}
