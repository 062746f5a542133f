// Stand-in for the GIS host's SDK: a set of points, in the order given.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class Multipoint : Geometry {
		internal Multipoint(IReadOnlyList<MapPoint> points, bool hasZ, bool hasM, SpatialReference spatialReference) : base(spatialReference, hasZ, hasM) {
			Points = new ReadOnlyPointCollection(points);
		}
		public ReadOnlyPointCollection Points { get; }
		public override GeometryType GeometryType => GeometryType.Multipoint;
		internal override IReadOnlyList<MapPoint> Vertices => Points;
	}
}
