// Stand-in for the GIS host's SDK: what kind of edit completed.
namespace ArcGIS.Desktop.Editing.Events {
	public enum EditCompletedType {
		Operation = 0,
		Undo = 1,
		Redo = 2,
		Save = 3,
		Discard = 4,
		Reconcile = 5,
		Post = 6
	}
}
