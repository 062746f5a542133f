// Stand-in for the GIS host's SDK: the settings of the coordinate systems picker control: the spatial reference it starts with (held).
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Mapping.Controls {
	public class CoordinateSystemsControlProperties {
		public SpatialReference SpatialReference { get; set; }
	}
}
