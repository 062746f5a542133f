/*
 * Sends a version and one polyline to Preprocess and reads the reply as a list of 64-bit integers
 * narrowed to int; a negative status or a missing result buffer gives null.
 */
namespace SoldeVik.Algorithms.Core.Tools.PolylineToComponents
{
    using System.Collections.Generic;
    using System.IO;
    using SoldeVik.Algorithms.Core.Geometry;
    using SoldeVik.Algorithms.Core.Tools.Utilities;
    using SoldeVik.Algorithms.Core.Utilities;

    public sealed class PolylineToComponentsAlgorithm : BaseAlgorithm
    {
        private const long _version = 1;

        public PolylineToComponentsAlgorithm(CancellationDelegate progressor = null)
            : base(Solver.SplitToComponents, Algorithm.Clusters, progressor) { }

        public List<int> Process(Polyline polyline)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(_version);
                    writer.Write(polyline);
                    int result = Preprocess(stream.ToArray());
                    // Any non-negative status continues, unlike the tools that require zero.
                    if (result < 0)
                    {
                        return null;
                    }

                    return GetComponentsIndexes();
                }
            }
        }

        private List<int> GetComponentsIndexes()
        {
            byte[] buffer = GetResultGeometryBuffer();
            if (buffer == null) {
                return null;
            }
            using (var stream = new MemoryStream(buffer)) {
                using (var reader = new BinaryReader(stream)) {
                    // Eight bytes per entry: a 24-byte buffer yields three values, and trailing
                    // bytes short of eight are ignored.
                    int count = buffer.Length / sizeof(long);
                    var result = new List<int>(count);
                    for (int i = 0; i < count; i++) {
                        // In an unchecked context the cast keeps only the low 32 bits of each
                        // value.
                        result.Add((int) reader.ReadInt64());
                    }
                    return result;
                }
            }
        }
    }
}
