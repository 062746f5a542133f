// Stand-in for the GIS host's SDK: the colour theme of the host's window.
namespace ArcGIS.Desktop.Framework {
	public enum ApplicationTheme {
		Default,
		Dark
	}
}
