// Stand-in for the GIS host's SDK: a point; an empty point has no coordinates (NaN).
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class MapPoint : Geometry {
		internal MapPoint(double x, double y, double z, bool hasZ, SpatialReference spatialReference) : base(spatialReference, hasZ) {
			X = x; Y = y; Z = z;
		}
		internal MapPoint(double x, double y, double z, bool hasZ, double m, bool hasM, SpatialReference spatialReference) : base(spatialReference, hasZ, hasM) {
			X = x; Y = y; Z = z; M = m;
		}
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public double M { get; } = double.NaN;
		public Coordinate2D Coordinate2D => new Coordinate2D(X, Y);
		public Coordinate3D Coordinate3D => new Coordinate3D(X, Y, Z);
		public override GeometryType GeometryType => GeometryType.Point;
		internal override IReadOnlyList<MapPoint> Vertices => double.IsNaN(X) ? new MapPoint[0] : new[] { this };
		public override bool IsEqual(Geometry other) => other is MapPoint p && p.X == X && p.Y == Y && p.Z == Z && p.HasZ == HasZ;
		// Grid and other notations are the geometry engine's work (not NetTopologySuite's): not stood in.
		public string ToGeoCoordinateString(ToGeoCoordinateParameter parameter) =>
			throw new System.NotSupportedException($"Writing coordinates as {parameter.GeoCoordType} is not stood in.");
	}
}
