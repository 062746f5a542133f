/*
 * Packs one polygon after a three-long header into an in-memory buffer, passes it to the base
 * class's Execute, and decodes the returned bytes as a polyline; a null reply from Execute becomes
 * a null result.
 */
namespace SoldeVik.Algorithms.Core.Tools.Polygon2CenterLines
{
    using System.IO;
    using Geometry;
    using SoldeVik.Algorithms.Core.Tools.Utilities;
    using SoldeVik.Algorithms.Core.Utilities;

    public sealed class Polygon2CenterLinesAlgorithm : BaseAlgorithm
    {
        private const long _version = 1;

        public Polygon2CenterLinesAlgorithm(CancellationDelegate progressor = null)
            : base(Solver.Polygon2CenterLines, Algorithm.Polygon2CenterLines, progressor) { }

        public Polyline Process(Polygon polygon)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    long[] header = CreateHeader();
                    writer.Write(header);
                    writer.Write(polygon);
                    byte[] buffer = Execute(stream.ToArray());
                    if (buffer == null)
                    {
                        return null;
                    }
                    return Polyline.FromBytes(buffer);
                }
            }
        }

        /// <summary>
        /// The header leads the buffer, ahead of the polygon: slot 0 holds the version and slots 1
        /// and 2 stay zero.
        /// </summary>
        private long[] CreateHeader()
        {
            var header = new long[3];
            header[0] = _version;
            header[1] = 0;
            header[2] = 0;
            return header;
        }
    }
}
