/*
 * Decodes geometry and raster records from a binary stream in which counts are Int64 values cast
 * to Int32 and points are pairs of doubles. Most multi-part readers first call ReadPartsHeader,
 * which returns null for zero parts, and then read each part in header order, so each reader must
 * start exactly where its record begins. The polygon readers differ in how they build parts:
 * ReadPolygon reverses each loop, ReadLinearPolygon keeps stored order, and ReadNonLinearPolygon
 * builds line and circular-arc segments from a start point plus one record per segment.
 */
using System.IO;
using System;
using System.Linq;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.Algorithms.Core.Utilities
{
    internal static class BinaryReaderExtensions
    {
        internal static Point ReadPoint(this BinaryReader binaryReader)
        {
            // X is read before Y because C# evaluates arguments left to right.
            return new Point(binaryReader.ReadDouble(), binaryReader.ReadDouble());
        }

        internal static Point[][] ReadMultipart(this BinaryReader binaryReader)
        {
            Int32[] numPointsInPart = binaryReader.ReadPartsHeader();
            if (numPointsInPart == null)
                return null;
            // Parts are read in header order, e.g. header [3,2] reads 3 points and then 2 points.
            return numPointsInPart.Select(
                pointCount => binaryReader.ReadPoints(pointCount))
                .ToArray();
        }

        internal static Polyline ReadPolyline(this BinaryReader binaryReader)
        {
            Int32[] numPointsInPart = binaryReader.ReadPartsHeader();
            if (numPointsInPart == null)
                return null;
            var result = new Polyline();
            foreach (Int32 numPoints in numPointsInPart)
            {
                Point[] points = binaryReader.ReadPoints(numPoints);
                result.AddPart(points);
            }
            return result;
        }

        internal static Polygon ReadPolygon(this BinaryReader binaryReader)
        {
            Int32[] numPointsInPart = binaryReader.ReadPartsHeader();
            if (numPointsInPart == null)
                return null;
            var result = new Polygon();

            for (Int32 loop = 0; loop < numPointsInPart.Length; loop++)
            {
                // A loop count may be negative, so only its magnitude is used as the point count
                // and the sign is dropped.
                Int32 numPointsInThisLoop = Math.Abs(numPointsInPart[loop]);
                Point[] loopPts = binaryReader.ReadPoints(numPointsInThisLoop);
                Array.Reverse(loopPts, 0, numPointsInThisLoop); // Polygons store loops counter clockwise
                result.AddPart(loopPts);
            }
            return result;
        }

        internal static Polygon ReadSimplePolygon(this BinaryReader binaryReader)
        {
            // This record has no parts header: it is one Int64 point count followed by the points,
            // and a count of 0 yields null.
            Int64 numPointsInPart = binaryReader.ReadInt64();
            if (numPointsInPart == 0)
                return null;
            return new Polygon(binaryReader.ReadPoints((Int32)numPointsInPart));
        } 

        internal static Polygon ReadLinearPolygon(this BinaryReader binaryReader)
        {
            Int32[] numPointsInPart = binaryReader.ReadPartsHeader();
            if (numPointsInPart == null)
                return null;
            var result = new Polygon();

            foreach (Int32 segmentCount in numPointsInPart)
            {
                // As in ReadPolygon, only the magnitude of the count is used, but the points keep
                // their stored order.
                Int32 numPointsInThisLoop = Math.Abs(segmentCount);
                Point[] loopPts = binaryReader.ReadPoints(numPointsInThisLoop);
                result.AddPart(loopPts);
            }
            return result;
        }

        internal static Polygon ReadNonLinearPolygon(this BinaryReader binaryReader)
        {
            Int32[] numPointsInPart = binaryReader.ReadPartsHeader();
            if (numPointsInPart == null)
                return null;
            var result = new Polygon();

            foreach (Int32 segmentCount_tmp in numPointsInPart)
            {
                // Here the count is the number of segments, not points: one start point is read
                // first and each segment then begins at the current point.
                Int32 segmentCount = Math.Abs(segmentCount_tmp);
                Segment[] segments = new Segment[segmentCount];

                Point cur = binaryReader.ReadPoint();
                for (Int32 loop = 0; loop < segmentCount; loop++)
                {
                    // Bit 0 of the type word marks an arc and bit 1 marks clockwise, e.g. 3 is a
                    // clockwise arc and 2 is a line segment because bit 0 is clear.
                    Int64 typeInfo = binaryReader.ReadInt64();
                    bool isArcSegment = (typeInfo & 1) == 1;
                    bool isClockWise = (typeInfo & 2) == 2;

                    // A part whose only segment is an arc is stored as a full circle: the start
                    // point read above is the center, and only a radius follows.
                    bool isOnlyArcSegmentInThisSubGeometry = (segmentCount == 1);

                    if (isArcSegment)
                    {
                        var o = (isClockWise ? ArcOrientation.ArcClockwise : ArcOrientation.ArcCounterClockwise);
                        if (isOnlyArcSegmentInThisSubGeometry)
                        {
                            var center = cur;
                            Double radius = binaryReader.ReadDouble();
                            segments[loop] = new CircularArcSegment(center, radius, o);
                        }
                        else
                        {
                            // A multi-segment arc record is a middle point, an end point and a
                            // radius, read in that order.
                            Point mid = binaryReader.ReadPoint();
                            Point to = binaryReader.ReadPoint();
                            Double radius = binaryReader.ReadDouble();
                            segments[loop] = new CircularArcSegment(cur, mid, to, o, radius);
                            cur = mid;
                        }
                    }
                    else
                    {
                        // A line record is just its end point, which becomes the start of the next
                        // segment.
                        Point to = binaryReader.ReadPoint();
                        segments[loop] = new LineSegment(cur, to);
                        cur = to;
                    }
                }

                result.AddPart(segments);
            }
            return result;
        }

        internal static Int32[] ReadPartsHeader(this BinaryReader binaryReader)
        {
            // Zero parts returns null; a negative count makes the array allocation below throw
            // OverflowException.
            Int32 numParts = (Int32)binaryReader.ReadInt64();
            if (numParts == 0)
                return null;
            Int32[] sizesInParts = new Int32[numParts];
            for (Int32 index = 0; index < numParts; index++)
                sizesInParts[index] = (Int32)binaryReader.ReadInt64();
            return sizesInParts;
        }

        private static Point[] ReadPoints(this BinaryReader binaryReader, Int32 pointCount)
        {
            Point[] results = new Point[pointCount];
            for (Int32 i = 0; i < pointCount; i++)
                results[i] = binaryReader.ReadPoint();
            return results;
        }

        public static RasterTile ReadRasterTile(this BinaryReader binaryReader)
        {
            // The tile header is four Int32 values: width, height, then the tile's x and y
            // position.
            Int32 width = binaryReader.ReadInt32();
            Int32 height = binaryReader.ReadInt32();
            Int32 x = binaryReader.ReadInt32();
            Int32 y = binaryReader.ReadInt32();

            // Pixels are stored row by row as Single values and indexed [row, column], e.g. width
            // 2 and height 3 reads 6 floats, and the second float is row 0, column 1.
            Single[,] pixels = new Single[height, width];

            for (Int32 row = 0; row < height; ++row)
            {
                for (Int32 column = 0; column < width; ++column)
                {
                    pixels[row, column] = binaryReader.ReadSingle();
                }
            }
            return new RasterTile { Width = width, Height = height, X = x, Y = y, Pixels = pixels };
        }
    }
}
