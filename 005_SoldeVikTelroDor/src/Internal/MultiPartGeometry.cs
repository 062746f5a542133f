/*
 * A geometry made of parts, each part a run of connected segments.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class MultiPartGeometry : SoldeVik.Algorithms.Core.Geometry.Geometry
    {
        public abstract IReadOnlyList<Segment2[]> Parts { get; }

        public abstract int PartCount { get; }

        /// <summary>
        /// Each segment's start point, then the last segment's end point.
        /// </summary>
        protected IEnumerable<MapPoint2> GetPoints(Segment2[] part)
        {
            if (part == null || part.Length == 0)
                yield break;
            foreach (var segment in part)
                yield return segment.StartPoint;
            yield return part[part.Length - 1].EndPoint;
        }
    }
}
