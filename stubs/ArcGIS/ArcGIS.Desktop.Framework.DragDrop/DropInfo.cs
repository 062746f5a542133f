// Stand-in for the GIS host's SDK: what a drag or drop carries: the data, the effects the handler allows, whether it was handled.
using System.Windows;

namespace ArcGIS.Desktop.Framework.DragDrop {
	public class DropInfo {
		public DropInfo(object data) {
			Data = data;
		}

		public object Data { get; }

		public DragDropEffects Effects { get; set; }

		public bool Handled { get; set; }
	}
}
