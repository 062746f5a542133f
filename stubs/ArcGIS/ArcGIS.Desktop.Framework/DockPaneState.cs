// Stand-in for the GIS host's SDK: where a dock pane is docked, or whether it is hidden.
namespace ArcGIS.Desktop.Framework {
	public enum DockPaneState {
		Hidden = 0,
		Float = 1,
		Group = 2,
		DockLeft = 3,
		DockRight = 4,
		DockTop = 5,
		DockBottom = 6,
		AutoHide = 7
	}
}
