// Stand-in for the GIS host's SDK: builds a multipoint from the points it is given (or those of the multipoint it starts from).
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class MultipointBuilderEx {
		private readonly List<MapPoint> _points = new List<MapPoint>();
		public MultipointBuilderEx(SpatialReference spatialReference = null) { SpatialReference = spatialReference; }
		public MultipointBuilderEx(Multipoint multipoint) {
			SpatialReference = multipoint.SpatialReference; HasZ = multipoint.HasZ; HasM = multipoint.HasM;
			_points.AddRange(multipoint.Points);
		}
		public SpatialReference SpatialReference { get; set; }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public Multipoint ToGeometry() => new Multipoint(_points.ToList(), HasZ, HasM, SpatialReference);
		public static Multipoint CreateMultipoint(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Multipoint(list, list.Any(p => p.HasZ), list.Any(p => p.HasM), spatialReference);
		}
	}
}
