using ArcGIS.Core.Geometry;
using System;
using System.Linq;

// Convert geometries between ArcGIS Pro and XTools

namespace SoldeVik.TelroDor.Internal;

static internal class GeometryConversions
{
    /// <summary>
    /// Converts an ArcGIS Pro geometry to a 2D XTools geometry.
    /// </summary>
    /// <param name="geometry">An ArcGIS Pro geometry instance.</param>
    /// <returns>A XTools geometry instance, or <c>null</c> for unsupported geometries.</returns>
    public static SoldeVik.Algorithms.Core.Geometry.Geometry ToCoreGeometry2D(this ArcGIS.Core.Geometry.Geometry geometry)
    {
        return geometry switch
        {
            MapPoint point => point.ToPoint2D(),
            Multipoint multipoint => multipoint.ToPointSet2D(),
            Polyline polyline => polyline.ToPolylineData2D(),
            Polygon polygon => polygon.ToPolygonData2D(),
            Envelope envelope => envelope.ToEnvelopeData2D(),
            _ => null
        };
    }

    #region Points
    /// <summary>
    /// Converts an ArcGIS Pro map point to a 2D XTools point.
    /// </summary>
    /// <param name="point">A map point instance.</param>
    /// <returns>A XTools point instance.</returns>
    public static MapPoint2 ToPoint2D(this MapPoint point)
    {
        MapPoint2 result = new(
            point.X,
            point.Y);

        return result;
    }

    /// <summary>
    /// Converts an ArcGIS Pro multipoint to a 2D XTools multipoint.
    /// </summary>
    /// <param name="multipoint">A multipoint instance.</param>
    /// <returns>A XTools multipoint instance.</returns>
    public static Multipoint2 ToPointSet2D(this Multipoint multipoint)
    {
        var points = multipoint.Points.Select(ToPoint2D).ToArray();
        return new Multipoint2(points);
    }
    #endregion

    #region Lines
    /// <summary>
    /// Converts an ArcGIS Pro polyline to a 2D XTools polyline.
    /// </summary>
    /// <param name="polyline">A polyline instance.</param>
    /// <returns>A XTools polyline instance.</returns>
    public static Polygon2 ToPolylineData2D(this Polyline polyline)
    {
        Polygon2 result = new();

        foreach (var part in polyline.Parts)
        {
            var segments = part.ToSegments2D();
            result.AddPart(segments);
        }

        return result;
    }
    #endregion

    #region Polygons
    /// <summary>
    /// Converts an ArcGIS Pro polygon to a 2D XTools polygon.
    /// </summary>
    /// <param name="polygon">A polygon instance.</param>
    /// <returns>A XTools polygon instance.</returns>
    public static Polyline2 ToPolygonData2D(this Polygon polygon)
    {
        Polyline2 result = new();

        foreach (var part in polygon.Parts)
        {
            var segments = part.ToSegments2D();
            result.AddPart(segments);
        }

        return result;
    }
    #endregion

    static Segment2[] ToSegments2D(this ReadOnlySegmentCollection segmentCollection)
    {
        var result = segmentCollection.Select(ToSegment2D).ToArray();
        return result;
    }

    /// <summary>
    /// Converts an ArcGIS Pro segment to a 2D XTools segment.
    /// </summary>
    /// <param name="segment">A segment instance.</param>
    /// <returns>A XTools segment instance, or <c>null</c> for unsupported segments.</returns>
    public static Segment2 ToSegment2D(this Segment segment)
    {
        return segment switch
        {
            LineSegment lineSegment => lineSegment.ToLineData2D(),
            CubicBezierSegment cubicBezierSegment => cubicBezierSegment.ToBezierData2D(),
            EllipticArcSegment ellipticArcSegment => ellipticArcSegment.ToArcData2D(),
            _ => null
        };
    }

    static LineData ToLineData2D(this LineSegment lineSegment)
    {
        LineData result = new()
        {
            StartPoint = lineSegment.StartPoint.ToPoint2D(),
            EndPoint = lineSegment.EndPoint.ToPoint2D()
        };

        return result;
    }

    static BezierData ToBezierData2D(this CubicBezierSegment cubicBezierSegment)
    {
        BezierData result = new()
        {
            StartPoint = cubicBezierSegment.StartPoint.ToPoint2D(),
            EndPoint = cubicBezierSegment.EndPoint.ToPoint2D(),
            PB1 = cubicBezierSegment.ControlPoint1.CoordinateToPoint2D(),
            PB2 = cubicBezierSegment.ControlPoint2.CoordinateToPoint2D()
        };

        return result;
    }

    static ArcData ToArcData2D(this EllipticArcSegment ellipticArcSegment)
    {
        var startPoint = ellipticArcSegment.StartPoint.ToPoint2D();
        var endPoint = ellipticArcSegment.EndPoint.ToPoint2D();
        var center = ellipticArcSegment.CenterPoint.CoordinateToPoint2D();
        var orientation = ellipticArcSegment.IsCounterClockwise ? ByteOrderKind.CounterClockwise : ByteOrderKind.Clockwise;
        var radius = ellipticArcSegment.SemiMajorAxis;
        var result = new ArcData(
            startPoint,
            endPoint,
            center,
            orientation,
            radius);

        return result;
    }

    /// <summary>
    /// Converts an ArcGIS Pro envelope to a 2D XTools envelope.
    /// </summary>
    /// <param name="envelope">An envelope instance.</param>
    /// <returns>A XTools envelope instance.</returns>
    public static Envelope3 ToEnvelopeData2D(this Envelope envelope)
    {
        return new Envelope3(
            envelope.XMin, envelope.XMax,
            envelope.YMin, envelope.YMax);
    }

    /// <summary>
    /// Converts an ArcGIS Pro 2D coordinate to a 2D XTools point.
    /// </summary>
    /// <param name="coordinate">A coordinate instance.</param>
    /// <returns>A XTools point instance.</returns>
    public static MapPoint2 CoordinateToPoint2D(this Coordinate2D coordinate)
    {
        return new MapPoint2(coordinate.X, coordinate.Y);
    }

    /// <summary>
    /// Converts a XTools point to an ArcGIS Pro map point.
    /// </summary>
    /// <param name="point">A point instance.</param>
    /// <returns>An ArcGIS Pro map point instance without a spatial reference.</returns>
    public static MapPoint ToMapPoint(this MapPoint2 point)
    {
        return MapPointBuilderEx.CreateMapPoint(point.X, point.Y, null);
    }

    /// <summary>
    /// Converts a XTools polyline to an ArcGIS Pro polyline.
    /// </summary>
    /// <param name="polyline">A polyline instance.</param>
    /// <returns>An ArcGIS Pro polyline instance.</returns>
    public static Polyline ToPolyline(this Polygon2 polyline)
    {
        PolylineBuilderEx result = new((SpatialReference)null);

        foreach (var part in polyline.Parts)
        {
            var segments = part.Select(ToSegment);
            result.AddPart(segments);
        }

        return result.ToGeometry();
    }

    /// <summary>
    /// Converts a XTools polygon to an ArcGIS Pro polygon.
    /// </summary>
    /// <param name="polygon">A polygon instance.</param>
    /// <returns>An ArcGIS Pro polygon instance.</returns>
    public static Polygon ToPolygon(this Polyline2 polygon)
    {
        PolygonBuilderEx result = new((SpatialReference)null);

        foreach (var part in polygon.Parts)
        {
            var segments = part.Select(ToSegment);
            result.AddPart(segments);
        }

        return result.ToGeometry();
    }

    static Segment ToSegment(this Segment2 segment)
    {
        return segment switch
        {
            LineData line => line.ToLineSegment(),
            BezierData bezierCurve => bezierCurve.ToCubicBezierSegment(),
            ArcData arc => arc.ToEllipticArcSegment(),
            _ => null
        };
    }

    static LineSegment ToLineSegment(this LineData line)
    {
        var p1 = line.StartPoint.ToCoordinate2D();
        var p2 = line.EndPoint.ToCoordinate2D();
        var result = LineBuilderEx.CreateLineSegment(p1, p2, null);
        return result;
    }

    static CubicBezierSegment ToCubicBezierSegment(this BezierData bezierCurve)
    {
        var p1 = bezierCurve.StartPoint.ToMapPoint();
        var leftDirection = bezierCurve.PB1.ToCoordinate2D();
        var rightDirection = bezierCurve.PB2.ToCoordinate2D();
        var p2 = bezierCurve.EndPoint.ToMapPoint();
        var result = CubicBezierBuilderEx.CreateCubicBezierSegment(p1, leftDirection, rightDirection, p2, null);
        return result;
    }

    static EllipticArcSegment ToEllipticArcSegment(this ArcData arc)
    {
        var center = arc.Center.ToCoordinate2D();
        var orientation = arc.Orientation == ByteOrderKind.Clockwise ? ArcOrientation.ArcClockwise : ArcOrientation.ArcCounterClockwise;

        if (arc.IsCircle)
        {
            return EllipticArcBuilderEx.CreateCircle(center, arc.Radius, orientation, null);
        }

        return EllipticArcBuilderEx.CreateCircularArc(arc.StartPoint.ToMapPoint(), arc.EndPoint.ToMapPoint(), center, orientation, null);
    }

    /// <summary>
    /// Converts a XTools point to an ArcGIS Pro 2D coordinate.
    /// </summary>
    /// <param name="point">A point instance.</param>
    /// <returns>An ArcGIS Pro coordinate.</returns>
    public static Coordinate2D ToCoordinate2D(this MapPoint2 point)
    {
        return new Coordinate2D(point.X, point.Y);
    }

    /// <summary>
    /// Converts an ArcGIS Pro geometry to a 3D XTools geometry.
    /// </summary>
    /// <param name="geometry">An ArcGIS Pro geometry instance.</param>
    /// <returns>A XTools geometry instance, or <c>null</c> for unsupported geometries.</returns>
    public static SoldeVik.Algorithms.Core.Geometry.Geometry ToCoreGeometry3D(this ArcGIS.Core.Geometry.Geometry geometry)
    {
        return geometry switch
        {
            MapPoint point => point.ToPoint3D(),
            Multipoint multipoint => multipoint.ToPointSet3D(),
            Polyline polyline => polyline.ToPolylineData3D(),
            Polygon polygon => polygon.ToPolygonData3D(),
            Envelope envelope => envelope.ToEnvelopeData3D(),
            _ => null
        };
    }

    /// <summary>
    /// Converts an ArcGIS Pro map point to a 3D XTools point.
    /// </summary>
    /// <param name="point">A map point instance.</param>
    /// <returns>A XTools point instance.</returns>
    public static MapPoint2 ToPoint3D(this MapPoint point)
    {
        MapPoint2 result = new(
            point.X,
            point.Y,
            point.Z);

        return result;
    }

    /// <summary>
    /// Converts an ArcGIS Pro multipoint to a 3D XTools multipoint.
    /// </summary>
    /// <param name="multipoint">A multipoint instance.</param>
    /// <returns>A XTools multipoint instance.</returns>
    public static Multipoint2 ToPointSet3D(this Multipoint multipoint)
    {
        var points = multipoint.Points.Select(ToPoint3D).ToArray();
        return new Multipoint2(points);
    }

    /// <summary>
    /// Converts an ArcGIS Pro polyline to a 3D XTools polyline.
    /// </summary>
    /// <param name="polyline">A polyline instance.</param>
    /// <returns>A XTools polyline instance.</returns>
    public static Polygon2 ToPolylineData3D(this Polyline polyline)
    {
        Polygon2 result = new();

        foreach (var part in polyline.Parts)
        {
            var segments = part.ToSegments3D();
            result.AddPart(segments);
        }

        return result;
    }

    /// <summary>
    /// Converts an ArcGIS Pro polygon to a 3D XTools polygon.
    /// </summary>
    /// <param name="polygon">A polygon instance.</param>
    /// <returns>A XTools polygon instance.</returns>
    public static Polyline2 ToPolygonData3D(this Polygon polygon)
    {
        Polyline2 result = new();

        foreach (var part in polygon.Parts)
        {
            var segments = part.ToSegments3D();
            result.AddPart(segments);
        }

        return result;
    }

    static Segment2[] ToSegments3D(this ReadOnlySegmentCollection segmentCollection)
    {
        var result = segmentCollection.Select(ToSegment3D).ToArray();
        return result;
    }

    static Segment2 ToSegment3D(this Segment segment)
    {
        return segment switch
        {
            LineSegment lineSegment => lineSegment.ToLineData3D(),
            CubicBezierSegment cubicBezierSegment => cubicBezierSegment.ToBezierData3D(),
            EllipticArcSegment ellipticArcSegment => ellipticArcSegment.ToArcData3D(),
            _ => null
        };
    }

    static LineData ToLineData3D(this LineSegment lineSegment)
    {
        LineData result = new()
        {
            StartPoint = lineSegment.StartPoint.ToPoint3D(),
            EndPoint = lineSegment.EndPoint.ToPoint3D()
        };

        return result;
    }

    static BezierData ToBezierData3D(this CubicBezierSegment cubicBezierSegment)
    {
        BezierData result = new()
        {
            StartPoint = cubicBezierSegment.StartPoint.ToPoint3D(),
            EndPoint = cubicBezierSegment.EndPoint.ToPoint3D(),
            PB1 = cubicBezierSegment.ControlPoint1.CoordinateToPoint2D(),
            PB2 = cubicBezierSegment.ControlPoint2.CoordinateToPoint2D()
        };

        return result;
    }

    static ArcData ToArcData3D(this EllipticArcSegment ellipticArcSegment)
    {
        var startPoint = ellipticArcSegment.StartPoint.ToPoint3D();
        var endPoint = ellipticArcSegment.EndPoint.ToPoint3D();
        var center = ellipticArcSegment.CenterPoint.CoordinateToPoint2D();
        var orientation = ellipticArcSegment.IsCounterClockwise ? ByteOrderKind.CounterClockwise : ByteOrderKind.Clockwise;
        var radius = ellipticArcSegment.SemiMajorAxis;
        var result = new ArcData(
            startPoint,
            endPoint,
            center,
            orientation,
            radius);

        return result;
    }

    /// <summary>
    /// Converts an ArcGIS Pro envelope to a 3D XTools envelope.
    /// </summary>
    /// <param name="envelope">An envelope instance.</param>
    /// <returns>A XTools envelope instance.</returns>
    public static Envelope3 ToEnvelopeData3D(this Envelope envelope)
    {
        return new Envelope3(
            envelope.XMin, envelope.XMax,
            envelope.YMin, envelope.YMax);
    }

    /// <summary>
    /// Converts an ArcGIS Pro 3D coordinate to a 3D XTools point.
    /// </summary>
    /// <param name="coordinate">A coordinate instance.</param>
    /// <returns>A XTools point instance.</returns>
    public static MapPoint2 CoordinateToPoint3D(this Coordinate3D coordinate)
    {
        return new MapPoint2(coordinate.X, coordinate.Y, coordinate.Z);
    }

    /// <summary>
    /// Converts an ArcGIS Pro geometry type to a XTools geometry kind.
    /// </summary>
    /// <param name="geometryType">A geometry type.</param>
    /// <returns>The matching geometry kind.</returns>
    public static GeometryKind ToShapeKind(this GeometryType geometryType)
    {
        return geometryType switch
        {
            GeometryType.Unknown => GeometryKind.Null,
            GeometryType.Point => GeometryKind.Point,
            GeometryType.Envelope => GeometryKind.Envelope,
            GeometryType.Multipoint => GeometryKind.Multipoint,
            GeometryType.Polyline => GeometryKind.Polyline,
            GeometryType.Polygon => GeometryKind.Polygon,
            GeometryType.Multipatch => GeometryKind.MultiPatch,
            GeometryType.GeometryBag => GeometryKind.GeometryBag,
            _ => throw new ArgumentOutOfRangeException(nameof(geometryType))
        };
    }
}
