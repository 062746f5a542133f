using System.Collections.Generic;
using System.IO;

namespace SoldeVik.Algorithms.Core.Tools.FindClusters
{
    /// <summary>
    /// Runs the Clusters algorithm on the Delaunay engine and reads back one cluster id per input point.
    /// </summary>
    public sealed class FindClustersBuilder
    {
        private readonly Native _native = new Native((int)Solver.ConcaveHull);

        public void SetAccessor(Native.GetNextGeometryDelegate getNextGeometryDelegate)
        {
            _native.SetAccessor(Algorithm.Clusters, getNextGeometryDelegate);
        }

        public int Preprocess(byte[] header, Algorithm algorithm, Native.ProgressorHandler progressor)
        {
            return _native.Preprocess(header, algorithm, progressor);
        }

        /// <summary>
        /// Int32 count, then count Int32 ids; null when there is none.
        /// </summary>
        public List<int> GetClustersIDs(Native.ProgressorHandler progressor)
        {
            var result = _native.GetResultGeometry(Algorithm.Clusters, progressor);
            if (result == null)
                return null;
            using (var reader = new BinaryReader(new MemoryStream(result)))
            {
                var count = reader.ReadInt32();
                if (count == 0)
                    return null;
                var ids = new List<int>(count);
                for (var i = 0; i < count; i++)
                    ids.Add(reader.ReadInt32());
                return ids;
            }
        }

        public void Finish()
        {
            _native.Finish();
        }
    }
}
