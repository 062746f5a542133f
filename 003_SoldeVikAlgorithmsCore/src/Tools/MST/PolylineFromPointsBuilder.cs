using System;
using System.IO;

namespace SoldeVik.Algorithms.Core.Tools.MST
{
    /// <summary>
    /// Builds polylines through points on a Native engine (the tour solver unless a subclass sets another).
    /// </summary>
    public class PolylineFromPointsBuilder : IDisposable
    {
        protected Native native = new Native((int)Solver.LKH);
        protected Algorithm algorithm = Algorithm.LKH;

        public void SetAccessor(Native.GetNextGeometryDelegate getNextGeometryDelegate)
        {
            native.SetAccessor(algorithm, getNextGeometryDelegate);
        }

        public int Preprocess(byte[] header, Native.ProgressorHandler progressor)
        {
            return native.Preprocess(header, algorithm, progressor);
        }

        /// <summary>
        /// Reads Int64 n, n Int64 point counts, then n paths into a new instance of type; null when n is 0.
        /// </summary>
        public IXTGeometry GetResultGeometry(Type type, Native.ProgressorHandler progressor)
        {
            var result = native.GetResultGeometry(algorithm, progressor);
            if (result == null)
                return null;
            using (var reader = new BinaryReader(new MemoryStream(result)))
            {
                var count = (int)reader.ReadInt64();
                if (count == 0)
                    return null;
                var sizes = new int[count];
                for (var i = 0; i < count; i++)
                    sizes[i] = (int)reader.ReadInt64();
                var geometry = (IXTGeometry)Activator.CreateInstance(type);
                foreach (var size in sizes)
                    geometry.DeserializePath(reader, size);
                return geometry;
            }
        }

        public void Dispose()
        {
            native.Finish();
        }
    }

    /// <summary>
    /// The minimum spanning tree on the Delaunay engine: its edges come back as polyline parts.
    /// </summary>
    public sealed class MinimumSpanningTreeBuilder : PolylineFromPointsBuilder
    {
        public MinimumSpanningTreeBuilder()
        {
            native = new Native((int)Solver.ConcaveHull);
            algorithm = Algorithm.MST;
        }
    }
}
