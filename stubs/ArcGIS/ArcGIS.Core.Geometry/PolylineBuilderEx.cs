// Stand-in for the GIS host's SDK: builds a polyline from the points added to it, in order.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class PolylineBuilderEx {
		private readonly List<MapPoint> points = new List<MapPoint>();
		private readonly SpatialReference spatialReference;
		public PolylineBuilderEx(SpatialReference spatialReference = null) { this.spatialReference = spatialReference; }
		public bool HasZ { get; set; }
		public void AddPoints(IEnumerable<MapPoint> points) => this.points.AddRange(points);
		public Polyline ToGeometry() => new Polyline(points.ToList(), HasZ, spatialReference);
		public static Polyline CreatePolyline(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Polyline(list, list.Any(p => p.HasZ), spatialReference);
		}
	}
}
