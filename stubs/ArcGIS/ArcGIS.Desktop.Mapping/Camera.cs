// Stand-in for the GIS host's SDK: where a view looks from: position, scale, heading and pitch.
namespace ArcGIS.Desktop.Mapping {
	public class Camera {
		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }

		public double Scale { get; set; }

		public double Heading { get; set; }

		public double Pitch { get; set; }

		public ArcGIS.Core.Geometry.SpatialReference SpatialReference { get; set; }
	}
}
