// Stand-in for the GIS host's SDK: a cubic Bezier segment, its end and control points as given; its length is not stood in.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class CubicBezierSegment : Segment {
		internal CubicBezierSegment(MapPoint startPoint, Coordinate2D controlPoint1, Coordinate2D controlPoint2, MapPoint endPoint, SpatialReference spatialReference)
			: base(startPoint, endPoint, spatialReference) {
			ControlPoint1 = controlPoint1; ControlPoint2 = controlPoint2;
		}
		public Coordinate2D ControlPoint1 { get; }
		public Coordinate2D ControlPoint2 { get; }
		public override SegmentType SegmentType => SegmentType.Bezier;
		public override double Length => throw new NotSupportedException("The length of a Bezier segment is not stood in.");
	}
}
