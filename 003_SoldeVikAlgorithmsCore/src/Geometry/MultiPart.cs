using System.Collections.Generic;

namespace SoldeVik.Algorithms.Core.Geometry
{
    /// <summary>
    /// A geometry made of parts, each part a run of connected segments.
    /// </summary>
    public abstract class MultiPart : Geometry
    {
        public abstract IReadOnlyList<Segment[]> Parts { get; }

        public abstract int PartCount { get; }

        /// <summary>
        /// Each segment's start point, then the last segment's end point.
        /// </summary>
        protected IEnumerable<Point> GetPoints(Segment[] part)
        {
            if (part == null || part.Length == 0)
                yield break;
            foreach (var segment in part)
                yield return segment.StartPoint;
            yield return part[part.Length - 1].EndPoint;
        }
    }
}
