// Stand-in for the GIS host's SDK: a multipatch, the points it was built from.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class Multipatch : Geometry {
		internal Multipatch(IReadOnlyList<MapPoint> points, bool hasZ, bool hasM, SpatialReference spatialReference) : base(spatialReference, hasZ, hasM) {
			Points = new ReadOnlyPointCollection(points);
		}
		public ReadOnlyPointCollection Points { get; }
		public int PointCount => Points.Count;
		public override GeometryType GeometryType => GeometryType.Multipatch;
		internal override IReadOnlyList<MapPoint> Vertices => Points;
	}
}
