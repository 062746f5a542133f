// Stand-in for the GIS host's SDK: a pane of the host's view area.
namespace ArcGIS.Desktop.Framework.Contracts {
	public class Pane {
	}
}
