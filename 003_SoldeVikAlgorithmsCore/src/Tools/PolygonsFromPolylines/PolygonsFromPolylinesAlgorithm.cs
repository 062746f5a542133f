/*
 * Sends polylines to the base algorithm and reads back simple polygons. Initialize must precede
 * Process, because the header is built from the parameters, including the extent. Process hands
 * only the header bytes to Preprocess; the GetNextGeometryBuffer override then encodes each
 * polyline as a closed flag, its point count and its points, one per call, until the enumerator is
 * exhausted. GetResult decodes result buffers until the base class returns null.
 */
namespace SoldeVik.Algorithms.Core.Tools.PolygonsFromPolylines
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Geometry;
    using SoldeVik.Algorithms.Core.Tools.Utilities;
    using SoldeVik.Algorithms.Core.Utilities;

    public sealed class PolygonsFromPolylinesAlgorithm : BaseAlgorithm
    {
        private const long _version = 1;
        /// <summary>
        /// Read field by field in CreateHeader, so it and its Extent must be set before Process.
        /// </summary>
        private PolygonsFromPolylinesParameters _parameters;
        private IEnumerator<Polyline> _geometryEnumerator;
        private bool _disposed;

        public PolygonsFromPolylinesAlgorithm(CancellationDelegate progressor = null)
            : base(Solver.Polylines2Polygons, Algorithm.Polylines2Polygons, progressor) { }

        /// <summary>
        /// Initialize Polylines2Polygons algorithm with parameters
        /// </summary>
        /// <param name="parameters"></param>
        public void Initialize(PolygonsFromPolylinesParameters parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Assign geometries to analyze
        /// </summary>
        /// <param name="geometries"></param>
        public void AddGeometries(IEnumerable<Polyline> geometries)
        {
            _geometryEnumerator?.Dispose();
            _geometryEnumerator = geometries.GetEnumerator();
        }

        /// <summary>
        /// Preprocess geometries using parameters assigned
        /// </summary>
        /// <returns></returns>
        public bool Process()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // Unlike the point tools, this header is a byte array of mixed field sizes,
                    // not an array of longs.
                    byte[] header = CreateHeader();
                    writer.Write(header);
                    byte[] buffer = stream.ToArray();
                    int result = Preprocess(buffer);
                    // Only a zero status from Preprocess counts as success.
                    return result == 0;
                }
            }
        }

        /// <summary>
        /// Get result geometry
        /// </summary>
        /// <returns></returns>
        public Polygon GetResultGeometry()
        {
            byte[] buffer = GetResultGeometryBuffer();
            if (buffer == null) {
                return null;
            }
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // Each result buffer holds one simple polygon, unlike the multipart reads of
                    // the point tools.
                    return reader.ReadSimplePolygon();
                }
            }
        }

        public IEnumerable<Polygon> GetResult()
        {
            Polygon geometry;
            while ((geometry = GetResultGeometry()) != null)
            {
                yield return geometry;
            }
        }

        /// <summary>
        /// Fields are written in fixed order with no tags: an 8-byte version, three doubles, the
        /// extent as XMin, YMin, XMax, YMax, then a 4-byte segment count, 68 bytes in all.
        /// Reordering these writes changes the layout the buffer carries.
        /// </summary>
        private byte[] CreateHeader()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(_version);
                    writer.Write(_parameters.Tolerance);
                    writer.Write(_parameters.DefaultTolerance);
                    writer.Write(_parameters.CellSize);
                    Envelope envelope = _parameters.Extent;
                    writer.Write(envelope.XMin);
                    writer.Write(envelope.YMin);
                    writer.Write(envelope.XMax);
                    writer.Write(envelope.YMax);
                    writer.Write(_parameters.SegmentCount);
                    return stream.ToArray();
                }
            }
        }

        protected override byte[] GetNextGeometryBuffer()
        {
            // Returning null signals that the polylines have all been sent.
            if (!_geometryEnumerator.MoveNext())
            {
                return null;
            }
            Polyline polyline = _geometryEnumerator.Current;
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    Point firstPoint = polyline.Points.FirstOrDefault();
                    Point lastPoint = polyline.Points.LastOrDefault();
                    // Closure is exact equality of the first and last coordinates, so a ring from
                    // (0,0) back to (0,0) writes 1, while an end point off by any amount writes 0.
                    bool closed = firstPoint.X == lastPoint.X && firstPoint.Y == lastPoint.Y;
                    // Written as a 4-byte int rather than a bool.
                    writer.Write(closed ? 1 : 0);
                    writer.Write(polyline.PointCount);
                    foreach (Point point in polyline.Points)
                    {
                        writer.Write(point);
                    }
                    return stream.ToArray();
                }
            }
        }

        public override void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            // Disposes the owned enumerator once; repeated calls return early.
            _geometryEnumerator?.Dispose();
            _disposed = true;
            base.Dispose();
        }
    }
}
