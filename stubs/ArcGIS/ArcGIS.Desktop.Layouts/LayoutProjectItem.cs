// Stand-in for the GIS host's SDK: a layout of the project (added with Project.AddItem), handing back its layout.
using ArcGIS.Desktop.Core;

namespace ArcGIS.Desktop.Layouts {
	public class LayoutProjectItem : Item, IProjectItem {
		private readonly Layout _layout;

		public LayoutProjectItem(string name, Layout layout) : base(name, "Layout") {
			_layout = layout;
		}

		public Layout GetLayout() => _layout;
	}
}
