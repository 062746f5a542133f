/*
 * Wraps a Native instance chosen by the Solver value, and the caller picks the Algorithm on each
 * call. GetResultTriangle sends a point query as a 24-byte little-endian buffer: an Int64 zero,
 * then x and y as doubles. It reads back three vertices, each an Int64 id followed by X and Y
 * doubles, so a reply must hold at least 72 bytes.
 */
using System.IO;

namespace SoldeVik.Algorithms.Core
{
    public sealed class TriangulationBuilder
    {
        public struct Vertex
        {
            public Vertex(long id, double x, double y)
            {
                Id = id;
                X = x;
                Y = y;
            }

            public long Id { get; }
            public double X { get; }
            public double Y { get; }
        }

        private readonly Native _native;

        public TriangulationBuilder(Solver solver)
        {
            _native = new Native((int)solver);
        }

        public void SetAccessor(Algorithm algorithm, Native.GetNextGeometryDelegate getNextGeometryDelegate)
        {
            _native.SetAccessor(algorithm, getNextGeometryDelegate);
        }

        public int Preprocess(byte[] header, Algorithm algorithm, Native.ProgressorHandler progressor)
        {
            return _native.Preprocess(header, algorithm, progressor);
        }

        public Vertex[] GetResultTriangle(double x, double y, Algorithm algorithm, Native.ProgressorHandler progressor)
        {
            byte[] resultBytes;
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // The leading Int64 zero is part of the request layout and comes before the
                    // two coordinates.
                    writer.Write(0L);
                    writer.Write(x);
                    writer.Write(y);
                    resultBytes = _native.GetQueryResult(algorithm, stream.ToArray(), progressor);
                }
            }
            
            // A null reply yields a null array, so callers must check for null before indexing.
            if (resultBytes == null)
                return null;

            using (var stream = new MemoryStream(resultBytes))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // Exactly three vertices are read; a reply shorter than 72 bytes makes
                    // ReadInt64 or ReadDouble throw EndOfStreamException.
                    Vertex[] result = new Vertex[3];

                    for (int i= 0; i < result.Length; i++)
                    {
                        long id = reader.ReadInt64();
                        double v3x = reader.ReadDouble();
                        double v3y = reader.ReadDouble();
                        result[i] = new Vertex(id, v3x, v3y);
                    }
                    return result;
                }
            }
        }

        public void Finish()
        {
            _native.Finish();
        }
    }
}
