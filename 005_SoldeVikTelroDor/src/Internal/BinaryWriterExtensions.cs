/*
 * Extension methods write geometry objects to a BinaryWriter as a flat sequence of binary values,
 * with no type tag or header. Point collections write a count as a long first, then, for shapes
 * with parts, one length per part, and only after all counts come the coordinates, each point as X
 * then Y through the private WritePyroGeometry helper. Envelopes write their four bounds and
 * segments their two endpoints. A reader therefore needs to know which method produced the data
 * and must consume the counts before the points.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal;
internal static class BinaryWriterExtensions {
    public static void WriteInt64Array(this BinaryWriter writer, long[] values) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));

        // Writes each element in array order with no length prefix, so the reader must learn the
        // element count some other way.
        foreach (long value in values) { writer.Write(value); }
    }

    public static void WriteInt32(this BinaryWriter writer, int value) {
        writer.Write(value);
    }

    public static void WritePart(this BinaryWriter writer, MapPoint2 point) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (point == null) throw new ArgumentNullException(nameof(point));

        writer.WritePyroGeometry(point);
    }

    public static void WritePolygon(this BinaryWriter writer, Multipoint2 multipoint) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (multipoint == null) throw new ArgumentNullException(nameof(multipoint));

        // The point count comes first as a long, followed by that many X/Y pairs.
        writer.Write((long)multipoint.PointCount);
        var pyroGeometries = multipoint.Points;
        foreach (var pyroGeometry in pyroGeometries) {
            writer.WritePyroGeometry(pyroGeometry);
        }
    }

    public static void WriteMultiPolygon(this BinaryWriter writer, Polygon2 polygon) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (polygon == null) throw new ArgumentNullException(nameof(polygon));

        // Layout: part count, then one length per part, then every point of the whole polygon in a
        // single run.
        writer.Write((long)polygon.PartCount);
        foreach (var pointList in polygon.Parts) {
            // Each part's length is written as Length + 1; for example, a part of length 4 writes
            // 5.
            long listLen = pointList.Length + 1;

            writer.Write(listLen);
        }
        var pyroGeometries = polygon.Points;
        foreach (var pyroGeometry in pyroGeometries) {
            writer.WritePyroGeometry(pyroGeometry);
        }
    }

    public static void WritePolyline(this BinaryWriter writer, Polyline2 polyline) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (polyline == null) throw new ArgumentNullException(nameof(polyline));

        writer.Write((long)polyline.PartCount);
        foreach (var pointList in polyline.Parts) {
            long listLen = pointList.Length + 1;
            // The sign carries orientation: a counterclockwise part of length 4 writes -5 and any
            // other orientation writes 5, so a reader takes the absolute value for the size.
            if (pointList.GetRingOrientation() == GeometryExtensions4.RingOrientation.CounterClockwise) {
                listLen = -listLen;
            }

            writer.Write(listLen);
        }
        var pyroGeometries = polyline.Points;
        foreach (var pyroGeometry in pyroGeometries) {
            writer.WritePyroGeometry(pyroGeometry);
        }
    }

    public static void WriteShape(this BinaryWriter writer, Envelope3 envelope) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (envelope == null) throw new ArgumentNullException(nameof(envelope));

        // Bounds go in the order XMin, YMin, XMax, YMax.
        writer.Write(envelope.XMin);
        writer.Write(envelope.YMin);
        writer.Write(envelope.XMax);
        writer.Write(envelope.YMax);
    }

    public static void WriteRing(this BinaryWriter writer, Segment2 segment) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (segment == null) throw new ArgumentNullException(nameof(segment));

        // Start point then end point, four coordinate values in all.
        writer.WritePyroGeometry(segment.StartPoint);
        writer.WritePyroGeometry(segment.EndPoint);
    }

    internal static void WriteGeometry(this BinaryWriter writer, SoldeVik.Algorithms.Core.Geometry.Geometry value) {
        if (writer == null) throw new ArgumentNullException(nameof(writer));
        if (value == null) throw new ArgumentNullException(nameof(value));

        writer.Write((long)value.PointCount);
        var pyroGeometries = value.Points;
        foreach (var pyroGeometry in pyroGeometries) {
            writer.WritePyroGeometry(pyroGeometry);
        }
    }

    /// <summary>
    /// Writes X then Y; unlike the public methods, it does not check its arguments.
    /// </summary>
    private static void WritePyroGeometry(this BinaryWriter writer, MapPoint2 point) {
        writer.Write(point.X);
        writer.Write(point.Y);
    }
}
