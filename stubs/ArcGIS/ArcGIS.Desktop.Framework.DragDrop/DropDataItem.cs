// Stand-in for the GIS host's SDK: one item of a drop (a dropped file's path, ...), as given.
namespace ArcGIS.Desktop.Framework.DragDrop {
	public class DropDataItem {
		public DropDataItem(object dataItem) {
			DataItem = dataItem;
		}

		public object DataItem { get; }
	}
}
