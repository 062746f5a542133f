// Stand-in for the GIS host's SDK: builds circular arcs and circles from the center, ends and direction it is given.
using System;

namespace ArcGIS.Core.Geometry {
	public sealed class EllipticArcBuilderEx {
		public static EllipticArcSegment CreateCircle(Coordinate2D centerPoint, double radius, ArcOrientation orientation, SpatialReference spatialReference = null) {
			var start = new MapPoint(centerPoint.X + radius, centerPoint.Y, 0, false, spatialReference);
			bool ccw = orientation == ArcOrientation.ArcCounterClockwise;
			return new EllipticArcSegment(start, start, centerPoint, radius, 1, 0,
				ccw ? 2 * Math.PI : -2 * Math.PI, 0, ccw, false, spatialReference);
		}
		public static EllipticArcSegment CreateCircularArc(MapPoint startPoint, MapPoint endPoint, Coordinate2D centerPoint, ArcOrientation orientation, SpatialReference spatialReference = null) {
			double startAngle = Math.Atan2(startPoint.Y - centerPoint.Y, startPoint.X - centerPoint.X);
			double endAngle = Math.Atan2(endPoint.Y - centerPoint.Y, endPoint.X - centerPoint.X);
			bool ccw = orientation == ArcOrientation.ArcCounterClockwise;
			double central = endAngle - startAngle;
			if (ccw && central <= 0) central += 2 * Math.PI;
			if (!ccw && central >= 0) central -= 2 * Math.PI;
			double radius = Math.Sqrt(Math.Pow(startPoint.X - centerPoint.X, 2) + Math.Pow(startPoint.Y - centerPoint.Y, 2));
			return new EllipticArcSegment(startPoint, endPoint, centerPoint, radius, 1, startAngle,
				central, 0, ccw, Math.Abs(central) <= Math.PI, spatialReference);
		}
	}
}
