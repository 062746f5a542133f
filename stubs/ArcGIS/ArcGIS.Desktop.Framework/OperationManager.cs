// Stand-in for the GIS host's SDK: the undo/redo stack of a view or pane.
namespace ArcGIS.Desktop.Framework {
	public class OperationManager {
	}
}
