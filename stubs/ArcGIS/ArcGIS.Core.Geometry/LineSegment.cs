// Stand-in for the GIS host's SDK: a straight segment.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class LineSegment : Segment {
		internal LineSegment(MapPoint startPoint, MapPoint endPoint, SpatialReference spatialReference) : base(startPoint, endPoint, spatialReference) { }
		public override SegmentType SegmentType => SegmentType.Line;
		public override double Length => Math.Sqrt(Math.Pow(EndPoint.X - StartPoint.X, 2) + Math.Pow(EndPoint.Y - StartPoint.Y, 2));
		// The direction from its start to its end, in radians counterclockwise from the x axis.
		public double Angle => Math.Atan2(EndPoint.Y - StartPoint.Y, EndPoint.X - StartPoint.X);
	}
}
