/*
 * Turns a binary stream into map geometry: single coordinates, arrays of point rings, polygon and
 * polyline collections, segment sequences made of straight and curved pieces, and a float raster
 * grid. Most readers first read a per-part count array (or a single count), then read that many
 * point records for each part in order, so the stream must be laid out exactly in that sequence.
 * EnsureAvailable is the shared guard: before allocating, it checks a count against the bytes left
 * in a seekable stream.
 */
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BinaryReaderExtensions
    {
        /// <summary>
        /// C# evaluates arguments left to right, so the first value read becomes the first argument
        /// of feru and the second value the second.
        /// </summary>
        internal static MapPoint2 ReadCoordinate(this BinaryReader reader) => SingletonHolder92.feru(SingletonHolder1584.feww(reader), SingletonHolder1584.feww(reader));

        /// <summary>
        /// Returns null when the count read is null; otherwise ToArray drives the lazy Select, so
        /// the rings are read one after another in count order from the same reader.
        /// </summary>
        internal static MapPoint2[][] ReadRings(this BinaryReader reader)
        {
            // The context carries the reader so its ReadRingAt method can be passed to Select as a
            // method group.
            var context = SingletonHolder5062.ffxq();
            context.Reader = reader;
            var counts = InstanceHolder0018.ffxs(context.Reader);
            return counts == null ? null : counts.Select(context.ReadRingAt).ToArray();
        }

        internal static Polygon2 ReadPolygonSet(this BinaryReader reader)
        {
            var counts = InstanceHolder0018.ffxs(reader);
            if (counts == null) return null;
            var polygon = SingletonHolder94.fery();
            for (var index = 0; index < counts.Length; index++)
            {
                var count = counts[index];
                // Each count gives the length of one ring, which is read and then added to the
                // polygon in stream order.
                var ring = InstanceHolder0028.ffxu(reader, count);
                InstanceHolder0038.ffxw(polygon, ring);
            }
            return polygon;
        }

        internal static Polyline2 ReadMultiPolygon(this BinaryReader reader)
        {
            var counts = InstanceHolder0018.ffxs(reader);
            if (counts == null) return null;
            var polyline = SingletonHolder97.fese();
            for (var index = 0; index < counts.Length; index++)
            {
                // Each raw count goes through dkvb, and that result is used both to read the
                // points and as the length passed to ffxy.
                var count = SingletonHolder3839.dkvb(counts[index]);
                var points = InstanceHolder0028.ffxu(reader, count);
                InstanceHolder0048.ffxy(points, 0, count);
                InstanceHolder0058.ffya(polyline, points);
            }
            return polyline;
        }

        internal static Polyline2 ReadPolyline(this BinaryReader reader)
        {
            var count = (int) SingletonHolder1614.fexc(reader);
            // A count of zero reads nothing further and returns default instead of an empty
            // polyline.
            return count == 0 ? default : InstanceHolder0068.ffyc(InstanceHolder0028.ffxu(reader, count));
        }

        /// <summary>
        /// Matches ReadMultiPolygon, except that the points of each part are added without the ffxy
        /// step.
        /// </summary>
        internal static Polyline2 ReadPolygonWithHoles(this BinaryReader reader)
        {
            var counts = InstanceHolder0018.ffxs(reader);
            if (counts == null) return null;
            var polyline = SingletonHolder97.fese();
            for (var index = 0; index < counts.Length; index++)
            {
                var count = SingletonHolder3839.dkvb(counts[index]);
                var points = InstanceHolder0028.ffxu(reader, count);
                InstanceHolder0058.ffya(polyline, points);
            }
            return polyline;
        }

        internal static Polyline2 ReadSegmentedGeometry(this BinaryReader reader)
        {
            var counts = InstanceHolder0018.ffxs(reader);
            if (counts == null) return null;
            var polyline = SingletonHolder97.fese();
            for (var partIndex = 0; partIndex < counts.Length; partIndex++)
            {
                var count = SingletonHolder3839.dkvb(counts[partIndex]);
                var segments = new Segment2[count];
                // Each part starts with one point, and each segment's start is the previous
                // segment's end.
                var current = InstanceHolder0078.ffye(reader);
                for (var index = 0; index < count; index++)
                {
                    // Bit 0 of the flags marks a curve, and bit 1 picks kind 1 over kind 0; for
                    // example flags 3 give a curve of kind 1, and flags 2 give a straight segment.
                    var flags = SingletonHolder1614.fexc(reader);
                    var isCurve = (flags & 1L) == 1L;
                    var isFlagged = (flags & 2L) == 2L;
                    var isSingle = count == 1;
                    if (!isCurve)
                    {
                        var end = InstanceHolder0078.ffye(reader);
                        segments[index] = InstanceHolder0098.ffyi(current, end);
                        current = end;
                        continue;
                    }
                    var kind = (ByteOrderKind) (isFlagged ? 1 : 0);
                    // When a part holds a single curve, only one value follows and no end point is
                    // read, so current is not moved.
                    if (isSingle)
                    {
                        var radius = SingletonHolder1584.feww(reader);
                        segments[index] = InstanceHolder0088.ffyg(current, radius, kind);
                    }
                    else
                    {
                        // Otherwise the order in the stream is end point, control point, then a
                        // value; end comes first, and it becomes the next segment's start.
                        var end = InstanceHolder0078.ffye(reader);
                        var control = InstanceHolder0078.ffye(reader);
                        var value = SingletonHolder1584.feww(reader);
                        segments[index] = SingletonHolder1094.fetc(current, end, control, kind, value);
                        current = end;
                    }
                }
                SingletonHolder98.fesg(polyline, segments);
            }
            return polyline;
        }

        internal static int[] ReadIntArray(this BinaryReader reader)
        {
            var count = (int) SingletonHolder1614.fexc(reader);
            // A count of zero gives null, not an empty array.
            if (count == 0) return null;
            EnsureAvailable(reader, count);
            var values = new int[count];
            for (var index = 0; index < count; index++) values[index] = (int) SingletonHolder1614.fexc(reader);
            return values;
        }

        internal static MapPoint2[] ReadPoints(this BinaryReader reader, int count)
        {
            EnsureAvailable(reader, count);
            var points = new MapPoint2[count];
            for (var index = 0; index < count; index++) points[index] = InstanceHolder0078.ffye(reader);
            return points;
        }

        public static RasterInfo ReadRasterGrid(this BinaryReader reader)
        {
            var columns = StaticInstanceHolder086.cqcg(reader);
            var rows = StaticInstanceHolder086.cqcg(reader);
            var originX = StaticInstanceHolder086.cqcg(reader);
            var originY = StaticInstanceHolder086.cqcg(reader);
            // The product is taken in long so that large sizes cannot overflow int; for example
            // 100000 by 100000 cells is 10000000000.
            EnsureAvailable(reader, (long) rows * columns);
            var cells = new float[rows, columns];
            for (var row = 0; row < rows; row++)
            {
                // Cells are filled row by row, with the column varying fastest, matching the order
                // of the values in the stream.
                for (var column = 0; column < columns; column++) SingletonHolder4124.ffqk(cells, row, column, SingletonHolder4114.ffqi(reader));
            }
            var info = SingletonHolder4134.ffqm();
            SingletonHolder4144.ffqo(info, columns);
            SingletonHolder4154.ffqq(info, rows);
            SingletonHolder4164.ffqs(info, originX);
            SingletonHolder4174.ffqu(info, originY);
            SingletonHolder4184.ffqw(info, cells);
            return info;
        }

        /// <summary>
        /// Compares an element count with the bytes left in the stream. With Length 100, Position
        /// 90 and count 20, 20 &gt; 10 throws EndOfStreamException. Zero or negative counts and
        /// streams that cannot seek skip the check.
        /// </summary>
        private static void EnsureAvailable(BinaryReader reader, long count)
        {
            var stream = reader.BaseStream;
            if (count > 0 && stream.CanSeek && count > stream.Length - stream.Position) throw new EndOfStreamException();
        }

        /// <summary>
        /// Holds the reader so that ReadRingAt can be used as a Select selector that takes only the
        /// count.
        /// </summary>
        internal sealed class ReaderContext
        {
            public BinaryReader Reader;

            internal MapPoint2[] ReadRingAt(int count) => InstanceHolder0028.ffxu(Reader, count);
        }
    }
}
