// Stand-in for the GIS host's SDK: the base of a drop handler: the host calls OnDragOver while data is dragged over it and
// OnDrop when it is dropped; the base accepts nothing.
namespace ArcGIS.Desktop.Framework.DragDrop {
	public abstract class DropHandlerBase {
		public virtual void OnDragOver(DropInfo dropInfo) {
		}

		public virtual void OnDrop(DropInfo dropInfo) {
		}
	}
}
