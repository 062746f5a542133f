// Stand-in for the GIS host's SDK: a node of a contents view: its children are held.
using System.Collections.ObjectModel;
using System.Windows;

namespace ArcGIS.Desktop.Internal.Mapping.TOC {
	public abstract class TOCNode {
		public ObservableCollection<TOCNode> Children { get; } = new ObservableCollection<TOCNode>();

		public Visibility Expandable { get; set; } = Visibility.Collapsed;
	}
}
