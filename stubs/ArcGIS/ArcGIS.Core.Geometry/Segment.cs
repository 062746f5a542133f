// Stand-in for the GIS host's SDK: a segment between two points.
namespace ArcGIS.Core.Geometry {
	public abstract class Segment {
		internal Segment(MapPoint startPoint, MapPoint endPoint, SpatialReference spatialReference) {
			StartPoint = startPoint; EndPoint = endPoint; SpatialReference = spatialReference;
		}
		public MapPoint StartPoint { get; }
		public MapPoint EndPoint { get; }
		public SpatialReference SpatialReference { get; }
		public Coordinate2D StartCoordinate => new Coordinate2D(StartPoint);
		public Coordinate2D EndCoordinate => new Coordinate2D(EndPoint);
		public bool HasZ => StartPoint.HasZ;
		public bool HasM => StartPoint.HasM;
		public abstract SegmentType SegmentType { get; }
		public bool IsCurve => SegmentType != SegmentType.Line;
		public abstract double Length { get; }
		// The box of its start and end points, in 2D.
		public Envelope Get2DEnvelope() => EnvelopeBuilderEx.CreateEnvelope(System.Math.Min(StartPoint.X, EndPoint.X), System.Math.Min(StartPoint.Y, EndPoint.Y),
			System.Math.Max(StartPoint.X, EndPoint.X), System.Math.Max(StartPoint.Y, EndPoint.Y), SpatialReference);
	}
}
