// Stand-in for the GIS host's SDK: an elliptic arc, the values it was built with; its length is not stood in.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class EllipticArcSegment : Segment {
		internal EllipticArcSegment(MapPoint startPoint, MapPoint endPoint, Coordinate2D centerPoint, double semiMajorAxis, double minorMajorRatio,
			double startAngle, double centralAngle, double rotationAngle, bool isCounterClockwise, bool isMinor, SpatialReference spatialReference)
			: base(startPoint, endPoint, spatialReference) {
			CenterPoint = centerPoint; SemiMajorAxis = semiMajorAxis; MinorMajorRatio = minorMajorRatio; StartAngle = startAngle;
			CentralAngle = centralAngle; RotationAngle = rotationAngle; IsCounterClockwise = isCounterClockwise; IsMinor = isMinor;
		}
		public Coordinate2D CenterPoint { get; }
		public double SemiMajorAxis { get; }
		public double MinorMajorRatio { get; }
		public double SemiMinorAxis => SemiMajorAxis * MinorMajorRatio;
		public double StartAngle { get; }
		public double CentralAngle { get; }
		public double EndAngle => StartAngle + CentralAngle;
		public double RotationAngle { get; }
		public bool IsCounterClockwise { get; }
		public bool IsMinor { get; }
		public bool IsCircular => MinorMajorRatio == 1;
		public override SegmentType SegmentType => SegmentType.EllipticArc;
		public override double Length => throw new NotSupportedException("The length of an elliptic arc is not stood in.");
	}
}
