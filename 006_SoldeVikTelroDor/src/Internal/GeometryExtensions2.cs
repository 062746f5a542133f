/*
 * Translates ArcGIS.Core geometries into the program's geometry data and back. The forward path
 * switches on the runtime geometry type, walks each part's segments and converts every segment by
 * its own type, so a multi-part shape becomes a sequence of Part arrays. A parallel set of WithZ
 * methods follows the same path but reads each MapPoint's Z as well. The reverse path rebuilds
 * polylines, polygons and their segments with the SDK builders and attaches no spatial reference.
 * No state is shared, and every method only converts its argument.
 */
using System;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryExtensions2
{
	/// <summary>
	/// Converts point, multipoint, polyline, polygon and envelope geometries.
	/// <br />Other geometry types are converted to <c>null</c>.
	/// </summary>
	public static NativeGeometry ToShapeData(this Geometry b)
	{
		// A null argument matches no type pattern and falls through to default, so it also yields
		// null.
		switch (b)
		{
			case MapPoint mapPoint:
				return mapPoint.ToPointData();
			case Multipoint multipoint:
				return multipoint.ToMultipointData();
			case Polyline polyline:
				return polyline.ToPolylineData();
			case Polygon polygon:
				return polygon.ToPolygonData();
			case Envelope envelope:
				return envelope.ToEnvelopeData();
			default:
				return null;
		}
	}

	public static Point ToPointData(this MapPoint b)
	{
		return new Point(b.X, b.Y);
	}

	public static PointSet ToMultipointData(this Multipoint b)
	{
		ReadOnlyPointCollection points = b.Points;
		// Each point keeps only X and Y, and an empty multipoint gives a PointSet over an empty
		// array.
		return new PointSet(points.Select(ToPointData).ToArray());
	}

	public static PolygonShape ToPolylineData(this Polyline b)
	{
		PolygonShape k = new PolygonShape();
		// Each source part becomes one Part array, added in order, so part indexes match the
		// source; a polyline with two paths makes two AddPart calls.
		foreach (ReadOnlySegmentCollection part in b.Parts)
		{
			k.AddPart(part.ToPartData());
		}
		return k;
	}

	public static PolylineGeometry ToPolygonData(this Polygon b)
	{
		PolylineGeometry k = new PolylineGeometry();
		// Same walk as ToPolylineData, but the parts go into a PolylineGeometry in the order
		// b.Parts yields them.
		foreach (ReadOnlySegmentCollection part in b.Parts)
		{
			k.AddPart(part.ToPartData());
		}
		return k;
	}

	private static Part[] ToPartData(this ReadOnlySegmentCollection b)
	{
		// Segments keep their order within the part, and any segment type ToSegmentData does not
		// handle becomes a null entry in the array.
		return b.Select(ToSegmentData).ToArray();
	}

	public static Part ToSegmentData(this Segment b)
	{
		// Only line, cubic Bézier and elliptic arc segments are converted, and any other segment
		// or a null gives null.
		switch (b)
		{
			case LineSegment lineSegment:
				return lineSegment.ToLineSegmentData();
			case CubicBezierSegment cubicBezierSegment:
				return cubicBezierSegment.ToBezierSegmentData();
			case EllipticArcSegment ellipticArcSegment:
				return ellipticArcSegment.ToArcSegmentData();
			default:
				return null;
		}
	}

	private static LineSegmentData ToLineSegmentData(this LineSegment b)
	{
		LineSegmentData k = new LineSegmentData();
		k.Start = b.StartPoint.ToPointData();
		k.End = b.EndPoint.ToPointData();
		return k;
	}

	private static BezierSegmentData ToBezierSegmentData(this CubicBezierSegment b)
	{
		BezierSegmentData k = new BezierSegmentData();
		k.Start = b.StartPoint.ToPointData();
		k.End = b.EndPoint.ToPointData();
		// Control points come from the SDK as Coordinate2D values, so they go through
		// FromCoordinate2D instead of ToPointData.
		k.ControlPoint1 = b.ControlPoint1.FromCoordinate2D();
		k.ControlPoint2 = b.ControlPoint2.FromCoordinate2D();
		return k;
	}

	private static ArcSegmentData ToArcSegmentData(this EllipticArcSegment b)
	{
		Point startPoint = b.StartPoint.ToPointData();
		Point endPoint = b.EndPoint.ToPointData();
		Point centerPoint = b.CenterPoint.FromCoordinate2D();
		// Counter-clockwise arcs store 1 and clockwise arcs store 0, and ToEllipticArcSegment
		// reads 0 as clockwise and anything else as counter-clockwise, so orientation survives a
		// round trip.
		Presence orientation = (Presence)(b.IsCounterClockwise ? 1 : 0);
		return new ArcSegmentData(startPoint, endPoint, centerPoint, orientation, b.SemiMajorAxis);
	}

	public static Envelope2 ToEnvelopeData(this Envelope b)
	{
		// Arguments go in the order XMin, XMax, YMin, YMax, not min corner then max corner; an
		// envelope from (1,2) to (5,8) passes 1, 5, 2, 8.
		return new Envelope2(b.XMin, b.XMax, b.YMin, b.YMax);
	}

	public static Point FromCoordinate2D(this Coordinate2D b)
	{
		return new Point(b.X, b.Y);
	}

	public static MapPoint ToMapPoint(this Point b)
	{
		// The null SpatialReference leaves the point without one, and every builder call in the
		// reverse path does the same.
		return MapPointBuilderEx.CreateMapPoint(b.X, b.Y, (SpatialReference)null);
	}

	public static Polyline ToPolyline(this PolygonShape b)
	{
		PolylineBuilderEx k = new PolylineBuilderEx((SpatialReference)null);
		foreach (Part[] part in b.Parts)
		{
			// Each Part array becomes one path, and FromSegmentData is applied to each element as
			// AddPart enumerates the deferred Select.
			k.AddPart(part.Select(FromSegmentData));
		}
		return k.ToGeometry();
	}

	public static Polygon ToPolygon(this PolylineGeometry b)
	{
		PolygonBuilderEx k = new PolygonBuilderEx((SpatialReference)null);
		foreach (Part[] part in b.Parts)
		{
			// Rings are added in the order b.Parts yields them, each from its own Part array.
			k.AddPart(part.Select(FromSegmentData));
		}
		return k.ToGeometry();
	}

	private static Segment FromSegmentData(this Part b)
	{
		// Only the three segment data types handled below are rebuilt, and any other Part, or
		// null, gives null.
		switch (b)
		{
			case LineSegmentData lineSegment:
				return lineSegment.ToLineSegment();
			case BezierSegmentData bezierSegment:
				return bezierSegment.ToCubicBezierSegment();
			case ArcSegmentData arcSegment:
				return arcSegment.ToEllipticArcSegment();
			default:
				return null;
		}
	}

	private static LineSegment ToLineSegment(this LineSegmentData b)
	{
		Coordinate2D startPoint = b.Start.ToCoordinate2D();
		Coordinate2D endPoint = b.End.ToCoordinate2D();
		return LineBuilderEx.CreateLineSegment(startPoint, endPoint, (SpatialReference)null);
	}

	private static CubicBezierSegment ToCubicBezierSegment(this BezierSegmentData b)
	{
		// The builder takes the end points as MapPoint and the control points as Coordinate2D,
		// hence the two conversions.
		MapPoint startPoint = b.Start.ToMapPoint();
		Coordinate2D controlPoint1 = b.ControlPoint1.ToCoordinate2D();
		Coordinate2D controlPoint2 = b.ControlPoint2.ToCoordinate2D();
		MapPoint endPoint = b.End.ToMapPoint();
		return CubicBezierBuilderEx.CreateCubicBezierSegment(startPoint, controlPoint1, controlPoint2, endPoint, (SpatialReference)null);
	}

	private static EllipticArcSegment ToEllipticArcSegment(this ArcSegmentData b)
	{
		Coordinate2D centerPoint = b.CenterPoint.ToCoordinate2D();
		// Only the stored value 0 maps to clockwise; any other value is treated as
		// counter-clockwise.
		ArcOrientation orientation = b.Orientation == (Presence)0 ? ArcOrientation.ArcClockwise : ArcOrientation.ArcCounterClockwise;
		// A circle is built from CenterPoint and Radius alone, so StartPoint and EndPoint are not
		// read in this branch.
		if (b.IsCircle)
		{
			return EllipticArcBuilderEx.CreateCircle(centerPoint, b.Radius, orientation, (SpatialReference)null);
		}
		// A circular arc is fixed by its two end points, its center and the orientation chosen
		// above.
		return EllipticArcBuilderEx.CreateCircularArc(b.Start.ToMapPoint(), b.End.ToMapPoint(), centerPoint, orientation, (SpatialReference)null);
	}

	public static Coordinate2D ToCoordinate2D(this Point b)
	{
		return new Coordinate2D(b.X, b.Y);
	}

	/// <summary>
	/// Dispatches like ToShapeData, and a null or unhandled geometry also gives null.
	/// </summary>
	public static NativeGeometry ToShapeDataWithZ(this Geometry b)
	{
		switch (b)
		{
			case MapPoint mapPoint:
				return mapPoint.ToPointDataWithZ();
			case Multipoint multipoint:
				return multipoint.ToMultipointDataWithZ();
			case Polyline polyline:
				return polyline.ToPolylineDataWithZ();
			case Polygon polygon:
				return polygon.ToPolygonDataWithZ();
			case Envelope envelope:
				return envelope.ToEnvelopeDataWithZ();
			default:
				return null;
		}
	}

	public static Point ToPointDataWithZ(this MapPoint b)
	{
		// Unlike ToPointData, the Z value is passed through as a third coordinate.
		return new Point(b.X, b.Y, b.Z);
	}

	public static PointSet ToMultipointDataWithZ(this Multipoint b)
	{
		ReadOnlyPointCollection points = b.Points;
		return new PointSet(points.Select(ToPointDataWithZ).ToArray());
	}

	public static PolygonShape ToPolylineDataWithZ(this Polyline b)
	{
		PolygonShape k = new PolygonShape();
		foreach (ReadOnlySegmentCollection part in b.Parts)
		{
			k.AddPart(part.ToPartDataWithZ());
		}
		return k;
	}

	public static PolylineGeometry ToPolygonDataWithZ(this Polygon b)
	{
		PolylineGeometry k = new PolylineGeometry();
		foreach (ReadOnlySegmentCollection part in b.Parts)
		{
			k.AddPart(part.ToPartDataWithZ());
		}
		return k;
	}

	private static Part[] ToPartDataWithZ(this ReadOnlySegmentCollection b)
	{
		// Segments keep their order, and unhandled segment types leave null entries, as in
		// ToPartData.
		return b.Select(ToSegmentDataWithZ).ToArray();
	}

	private static Part ToSegmentDataWithZ(this Segment b)
	{
		switch (b)
		{
			case LineSegment lineSegment:
				return lineSegment.ToLineSegmentDataWithZ();
			case CubicBezierSegment cubicBezierSegment:
				return cubicBezierSegment.ToBezierSegmentDataWithZ();
			case EllipticArcSegment ellipticArcSegment:
				return ellipticArcSegment.ToArcSegmentDataWithZ();
			default:
				return null;
		}
	}

	private static LineSegmentData ToLineSegmentDataWithZ(this LineSegment b)
	{
		LineSegmentData k = new LineSegmentData();
		k.Start = b.StartPoint.ToPointDataWithZ();
		k.End = b.EndPoint.ToPointDataWithZ();
		return k;
	}

	private static BezierSegmentData ToBezierSegmentDataWithZ(this CubicBezierSegment b)
	{
		BezierSegmentData k = new BezierSegmentData();
		k.Start = b.StartPoint.ToPointDataWithZ();
		k.End = b.EndPoint.ToPointDataWithZ();
		k.ControlPoint1 = b.ControlPoint1.FromCoordinate2D();
		k.ControlPoint2 = b.ControlPoint2.FromCoordinate2D();
		return k;
	}

	private static ArcSegmentData ToArcSegmentDataWithZ(this EllipticArcSegment b)
	{
		Point startPoint = b.StartPoint.ToPointDataWithZ();
		Point endPoint = b.EndPoint.ToPointDataWithZ();
		Point centerPoint = b.CenterPoint.FromCoordinate2D();
		// Uses the same 1 for counter-clockwise, 0 for clockwise encoding as ToArcSegmentData.
		Presence orientation = (Presence)(b.IsCounterClockwise ? 1 : 0);
		return new ArcSegmentData(startPoint, endPoint, centerPoint, orientation, b.SemiMajorAxis);
	}

	public static Envelope2 ToEnvelopeDataWithZ(this Envelope b)
	{
		return new Envelope2(b.XMin, b.XMax, b.YMin, b.YMax);
	}

	public static Point FromCoordinate3D(this Coordinate3D b)
	{
		return new Point(b.X, b.Y, b.Z);
	}

	public static Stage ToShapeKind(this GeometryType b)
	{
		// Each known geometry type maps to a fixed Stage value, from Unknown as 0 through
		// Multipatch as 7, so reordering these cases changes the stored values.
		switch (b)
		{
			case GeometryType.Unknown:
				return (Stage)0;
			case GeometryType.Point:
				return (Stage)1;
			case GeometryType.Envelope:
				return (Stage)2;
			case GeometryType.GeometryBag:
				return (Stage)3;
			case GeometryType.Multipoint:
				return (Stage)4;
			case GeometryType.Polyline:
				return (Stage)5;
			case GeometryType.Polygon:
				return (Stage)6;
			case GeometryType.Multipatch:
				return (Stage)7;
			default:
				// Any GeometryType value not listed above throws rather than returning a default
				// kind.
				throw new NotSupportedException();
		}
	}
}
