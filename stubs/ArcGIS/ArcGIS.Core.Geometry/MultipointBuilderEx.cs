// Stand-in for the GIS host's SDK: builds a multipoint from the points it is given.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class MultipointBuilderEx {
		public static Multipoint CreateMultipoint(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Multipoint(list, list.Any(p => p.HasZ), list.Any(p => p.HasM), spatialReference);
		}
	}
}
