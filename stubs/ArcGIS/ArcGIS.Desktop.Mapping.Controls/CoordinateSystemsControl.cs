// Stand-in for the GIS host's SDK: the host's coordinate systems picker control. Plain: it shows no list and picks nothing; its selected
// spatial reference is the one its properties were given.
using System.Windows.Controls;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Mapping.Controls {
	public class CoordinateSystemsControl : UserControl {
		public CoordinateSystemsControlProperties ConfigureControl { get; set; }

		public SpatialReference SelectedSpatialReference => ConfigureControl?.SpatialReference;
	}
}
