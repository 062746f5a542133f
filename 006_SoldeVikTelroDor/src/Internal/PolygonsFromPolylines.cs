/*
 * Converts map geometries to and from a flat stream of X/Y doubles, and builds a weighted-point
 * outline. PolygonGeometryRecord writes bare coordinates without counts. It reads an outer ring,
 * optional polygons merged into holes, and further rings, each prefixed by an Int64 count. Every
 * ring passes through Deserialize, which either replaces Shape or appends to it, so the order of
 * rings in the stream decides the result. FeatureWriter needs ReadExtent, then AddFeatures, then
 * BuildPolygon, all sharing one GeometryCodec.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonGeometryRecord : ISerializable, IFlagSerializable
    {
        public PolygonGeometryRecord(Geometry shape)
        {
            Shape = shape;
        }

        public PolygonGeometryRecord()
        {
        }

        public Geometry Shape { get; private set; }

        /// <summary>
        /// The sign of count picks the ring's role. A positive count makes an outer ring that is
        /// turned to non-negative area and replaces Shape outright. A zero or negative count makes
        /// an inner ring that is turned to non-positive area and appended to Shape. For example, -4
        /// reads four X/Y pairs as a hole.
        /// </summary>
        public void Deserialize(BinaryReader reader, int count)
        {
            int pointCount = Math.Abs(count);
            Polygon ring = PolygonBuilderEx.CreatePolygon(
                Enumerable.Range(0, pointCount)
                    .Select(i => MapPointBuilderEx.CreateMapPoint(reader.ReadDouble(), reader.ReadDouble()))
                    .ToArray());

            if (count > 0)
            {
                if (ring.Area < 0d)
                    ring = GeometryEngine.Instance.ReverseOrientation(ring) as Polygon;
            }
            else
            {
                if (ring.Area > 0d)
                    ring = GeometryEngine.Instance.ReverseOrientation(ring) as Polygon;

                // Starting the builder from the current Shape keeps the rings already read, so the
                // new hole is added to them.
                PolygonBuilderEx builder = new PolygonBuilderEx(Shape as Polygon);
                builder.AddParts(ring.Parts);
                ring = builder.ToGeometry();
            }

            Shape = ring;
        }

        /// <summary>
        /// Only coordinates are written, with no counts or ring signs. A polygon is split into
        /// single-part polygons so its parts are written in order, and geometry types not listed
        /// write nothing.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            switch (Shape.GeometryType)
            {
                case GeometryType.Point:
                case GeometryType.Multipoint:
                case GeometryType.Polyline:
                    WritePoints(Shape, writer);
                    break;
                case GeometryType.Polygon:
                    ReadOnlyPartCollection parts = ((Multipart)Shape).Parts;
                    foreach (Polygon part in parts.Select(segments => PolygonBuilderEx.CreatePolygon(segments)))
                        WritePoints(part, writer);
                    break;
            }
        }

        /// <summary>
        /// Polygons are written through the same point walk as lines, using the whole multipart's
        /// point list.
        /// </summary>
        public void WriteLegacyGeometry(BinaryWriter writer)
        {
            switch (Shape.GeometryType)
            {
                case GeometryType.Point:
                case GeometryType.Multipoint:
                case GeometryType.Polyline:
                case GeometryType.Polygon:
                    WritePoints(Shape, writer);
                    break;
            }
        }

        /// <summary>
        /// The header is two doubles that become a point, replacing any earlier Shape.
        /// </summary>
        public void DeserializeHeader(BinaryReader reader)
        {
            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            MapPoint point = MapPointBuilderEx.CreateMapPoint(x, y);
            Shape = point;
        }

        /// <summary>
        /// Reads count X/Y pairs into one polyline. Enumerable.Range throws if count is negative.
        /// </summary>
        public void DeserializeBody(BinaryReader reader, int count)
        {
            Coordinate2D[] coordinates = Enumerable.Range(0, count)
                .Select(i => new Coordinate2D(reader.ReadDouble(), reader.ReadDouble()))
                .ToArray();
            Shape = PolylineBuilderEx.CreatePolyline(coordinates);
        }

        /// <summary>
        /// The footer is read in this order: an Int64-counted first ring, then polygonCount, then
        /// partCount, then the polygons, then the remaining rings.
        /// </summary>
        public void DeserializeFooter(BinaryReader reader)
        {
            // The Int64 is narrowed to int, and its sign still carries the ring role into
            // Deserialize.
            int count = (int)reader.ReadInt64();
            Deserialize(reader, count);
            long polygonCount = reader.ReadInt64();
            long partCount = reader.ReadInt64();

            if (polygonCount > 0L)
            {
                List<Geometry> polygons = new List<Geometry>();
                for (int i = 0; i < polygonCount; i++)
                    polygons.Add(ReadPolygon(reader));

                // The union of the polygons is turned into its boundary lines and rebuilt as a
                // polygon. It is then forced to non-positive area so its rings act as holes in
                // Shape.
                Geometry union = GeometryEngine.Instance.Union(polygons);
                Polygon holes = PolygonBuilderEx.CreatePolygon(((Multipart)GeometryEngine.Instance.Boundary(union)).Parts);
                if (holes.Area > 0d)
                    holes = GeometryEngine.Instance.ReverseOrientation(holes) as Polygon;

                PolygonBuilderEx builder = new PolygonBuilderEx(Shape as Polygon);
                builder.AddParts(holes.Parts);
                Shape = builder.ToGeometry();
                // partCount includes the polygons just read. For example, a partCount of 5 with 2
                // polygons leaves 3 further rings to read.
                partCount -= polygonCount;
            }

            for (int i = 0; i < partCount; i++)
            {
                count = (int)reader.ReadInt64();
                Deserialize(reader, count);
            }

            // A polygon whose absolute area is below 1e-12 is treated as degenerate and replaced
            // by its extent's center point.
            double area = (Shape as Polygon).Area;
            if (Math.Abs(area) < 1e-12)
                Shape = Shape.Extent.Center;
            else if (area < 0d)
                Shape = GeometryEngine.Instance.ReverseOrientation(Shape as Multipart);

            // Simplification runs only when holes came from the union, since those can overlap the
            // other rings.
            if (polygonCount > 0L)
                Shape = GeometryEngine.Instance.SimplifyAsFeature(Shape, true);
        }

        /// <summary>
        /// Geometry types not listed yield no points.
        /// </summary>
        private static IEnumerable<MapPoint> GetPoints(Geometry geometry)
        {
            switch (geometry.GeometryType)
            {
                case GeometryType.Point:
                    return new MapPoint[] { (MapPoint)geometry };
                case GeometryType.Multipoint:
                    return ((Multipoint)geometry).Points;
                case GeometryType.Polyline:
                case GeometryType.Polygon:
                    return ((Multipart)geometry).Points;
                default:
                    return Enumerable.Empty<MapPoint>();
            }
        }

        private static void WritePoints(Geometry geometry, BinaryWriter writer)
        {
            foreach (MapPoint point in GetPoints(geometry))
            {
                writer.Write(point.X);
                writer.Write(point.Y);
            }
        }

        /// <summary>
        /// The sign of the count is ignored here, and the polygon is always turned to non-negative
        /// area before the union.
        /// </summary>
        private Polygon ReadPolygon(BinaryReader reader)
        {
            int pointCount = Math.Abs((int)reader.ReadInt64());
            Polygon polygon = PolygonBuilderEx.CreatePolygon(
                Enumerable.Range(0, pointCount)
                    .Select(i => MapPointBuilderEx.CreateMapPoint(reader.ReadDouble(), reader.ReadDouble())));
            if (polygon.Area < 0d)
                polygon = GeometryEngine.Instance.ReverseOrientation(polygon) as Polygon;
            return polygon;
        }

        /// <summary>
        /// The flag overload always throws.
        /// </summary>
        void IFlagSerializable.Deserialize(BinaryReader reader, bool flag)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Holds the location, id and weight that AddFeatures passes on to the codec.
    /// </summary>
    internal sealed class FeatureRecord
    {
        public FeatureRecord(MapPoint location, long id, double weight)
        {
            Location = location;
            Id = id;
            Weight = weight;
        }

        public long Id { get; set; }

        public MapPoint Location { get; set; }

        public double Weight { get; set; }
    }

    /// <summary>
    /// ReadExtent must run first so that the tolerance, extent and spatial reference are set before
    /// points are added and the polygon is built.
    /// </summary>
    internal sealed class FeatureWriter : IDisposable
    {
        private SpatialReference _spatialReference;
        private bool _disposed;
        private readonly GeometryCodec _codec = new GeometryCodec(null);

        public void ReadExtent(ExtentInfo info)
        {
            _spatialReference = info.SpatialReference;
            // The tolerance is set before the extent.
            _codec.SetTolerance(info.Tolerance);
            Envelope2 extent = new Envelope2(info.Extent.XMin, info.Extent.XMax, info.Extent.YMin, info.Extent.YMax);
            _codec.SetExtent(extent);
        }

        public void AddFeatures(IEnumerable<FeatureRecord> features)
        {
            // The projection is lazy and runs when the codec enumerates the items. Build runs
            // right after every AddFeatures call.
            IEnumerable<TaggedItem<Point>> items = features.Select(feature =>
                new TaggedItem<Point>(new Point(feature.Location.X, feature.Location.Y), feature.Id, feature.Weight));
            _codec.SetPointSource(items);
            _codec.WriteHeader();
        }

        public Polygon BuildPolygon()
        {
            // A null result from the codec becomes a null polygon rather than an empty one.
            PositionedItem<PolylineGeometry> result = _codec.ReadGeometry();
            if (result == null)
                return null;
            // The spatial reference comes from ReadExtent and stays null if that call was skipped.
            return PolygonBuilderEx.CreatePolygon(result.Item.ToPolygon(), _spatialReference);
        }

        private void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated Dispose calls do nothing.
            if (_disposed)
                return;
            if (disposing)
                _codec.Dispose();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    internal sealed class ExtentInfo : SpatialReferenceBase
    {
        public Envelope Extent { get; set; }

        public double Tolerance { get; set; }
    }

    /// <summary>
    /// Pairs a value of any type with a double scale.
    /// </summary>
    internal sealed class ScaledValue<T>
    {
        public ScaledValue(T value, double scale)
        {
            Value = value;
            Scale = scale;
        }

        public T Value { get; set; }

        public double Scale { get; set; }
    }
}
