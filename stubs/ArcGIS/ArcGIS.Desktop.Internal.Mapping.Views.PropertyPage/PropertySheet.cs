// Stand-in for the GIS host's SDK: the host's property sheet dialog. A host window is not rebuilt: nothing is shown and
// nothing is changed; the call returns at once.
namespace ArcGIS.Desktop.Internal.Mapping.Views.PropertyPage {
	public static class PropertySheet {
		public static void ShowDialog(string title, string message, object[] content) {
		}
	}
}
