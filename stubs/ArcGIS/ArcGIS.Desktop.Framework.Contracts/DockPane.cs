// Stand-in for the GIS host's SDK: the base class of a dock pane.
namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class DockPane {
		public bool IsVisible { get; set; }
	}
}
