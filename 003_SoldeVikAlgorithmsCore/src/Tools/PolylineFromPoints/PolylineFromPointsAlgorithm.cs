/*
 * Streams points to the base algorithm and reads back polylines. Initialize must run before
 * Process because the header reads the parameters; SetPointsCount sets the header's count slot and
 * AddGeometries supplies the points. Process gives only the header to Preprocess, and the
 * GetNextGeometryBuffer override then hands out one point's bytes per call until the enumerator is
 * exhausted. GetResult decodes multipart polylines until the base class returns null.
 */
namespace SoldeVik.Algorithms.Core.Tools.PolylineFromPoints
{
    using System.Collections.Generic;
    using System.IO;
    using SoldeVik.Algorithms.Core.Geometry;
    using SoldeVik.Algorithms.Core.Tools.Utilities;
    using SoldeVik.Algorithms.Core.Utilities;

    public sealed class PolylineFromPointsAlgorithm : BaseAlgorithm
    {
        private const long _version = 1;
        private PolylineFromPointsParameters _parameters;
        private IEnumerator<Point> _geometryEnumerator;
        /// <summary>
        /// Written to header slot 1; stays 0 unless SetPointsCount is called.
        /// </summary>
        private long _totalPointCount;
        private bool _disposed;

        public PolylineFromPointsAlgorithm(CancellationDelegate progressor = null)
            : base(Solver.LKH, Algorithm.LKH, progressor) { }

        /// <summary>
        /// Initialize LKH algorithm with parameters
        /// </summary>
        /// <param name="parameters"></param>
        public void Initialize(PolylineFromPointsParameters parameters)
        {
            _parameters = parameters;
        }

        public void SetPointsCount(long count)
        {
            _totalPointCount = count;
        }

        /// <summary>
        /// Assign geometries to analyze
        /// </summary>
        /// <param name="geometries"></param>
        public void AddGeometries(IEnumerable<Point> geometries)
        {
            // The previous enumerator is disposed before being replaced, so only the latest
            // sequence is read.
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
                    long[] header = CreateHeader();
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
        public Polyline GetResultGeometry()
        {
            byte[] buffer = GetResultGeometryBuffer();
            if (buffer == null)
            {
                return null;
            }
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {
                    return new Polyline(reader.ReadMultipart());
                }
            }
        }

        public IEnumerable<Polyline> GetResult()
        {
            Polyline geometry;
            // Stops at the first null, so results are pulled lazily, one per step.
            while ((geometry = GetResultGeometry()) != null)
            {
                yield return geometry;
            }
        }

        private long[] CreateHeader()
        {
            var header = new long[3];
            header[0] = _version;
            header[1] = _totalPointCount;
            // Flags: CloseLine sets bit 128 and AllowClusters bit 256; both true gives 384, only
            // CloseLine gives 128, neither gives 0.
            header[2] = _parameters.CloseLine ? 128 : 0;
            header[2] |= _parameters.AllowClusters ? 256 : 0;
            return header;
        }

        protected override byte[] GetNextGeometryBuffer()
        {
            // A null buffer marks the end of the points.
            return _geometryEnumerator.MoveNext() ? _geometryEnumerator.Current.ToBytes() : null;
        }

        public override void Dispose()
        {
            // Repeated calls return early, so the enumerator and base class are disposed once.
            if (_disposed)
            {
                return;
            }
            _geometryEnumerator?.Dispose();
            _disposed = true;
            base.Dispose();
        }
    }
}
