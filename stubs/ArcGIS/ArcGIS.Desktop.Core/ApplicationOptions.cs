// Stand-in for the GIS host's SDK: the application's options (held for the session).
namespace ArcGIS.Desktop.Core {
	public static class ApplicationOptions {
		public static EditingOptions EditingOptions { get; } = new EditingOptions();
	}
}
